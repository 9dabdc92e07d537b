using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player. Its abilities are the ability components on its object and its children.
/// </summary>
public class Player : MonoBehaviour
{
	static Player instance;
	public static Player Instance => instance != null ? instance : (instance = FindObjectOfType<Player>());

	public T GetAbility<T>() where T : Component => GetComponentInChildren<T>(true);

	public List<T> GetAbilities<T>() where T : Component => new List<T>(GetComponentsInChildren<T>(true));
}
