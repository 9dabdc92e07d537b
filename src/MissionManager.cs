using UnityEngine;

public class MissionManager : MonoBehaviour
{
	static MissionManager instance;
	public static MissionManager Instance => instance != null ? instance : (instance = FindObjectOfType<MissionManager>());

	/// <summary>
	/// The scene's mission back to its first task, every task's progress at 0.
	/// </summary>
	public void Restart()
	{
		Mission mission = Mission.Instance;
		mission.currentTask = 0;
		foreach (Mission.Task task in mission.tasks)
		{
			task.progress = 0;
		}
	}
}
