using UnityEngine;

/// <summary>
/// The run's figures, filled by the game's play code.
/// </summary>
public class RecordsCounter : MonoBehaviour
{
	static RecordsCounter instance;
	public static RecordsCounter Instance => instance != null ? instance : (instance = FindObjectOfType<RecordsCounter>());

	public float meters;
	public float killedReward;
	public int killedAnimals;
	public int spawnedAnimals;
}
