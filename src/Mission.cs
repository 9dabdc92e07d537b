using UnityEngine;

/// <summary>
/// The scene's mission: its tasks are done one after another.
/// </summary>
public class Mission : MonoBehaviour
{
	[System.Serializable]
	public class Task
	{
		public string type;
		public int target;
		public int progress;
	}

	static Mission instance;
	public static Mission Instance => instance != null ? instance : (instance = FindObjectOfType<Mission>());

	public Task[] tasks;
	public int currentTask;

	/// <summary>
	/// Adds the amount to the current task when its type matches. Once the task reaches its target the next
	/// task becomes current; after the last one, it stays.
	/// </summary>
	public static void Progress(string type, int amount)
	{
		Mission mission = Instance;
		Task task = mission.tasks[mission.currentTask];
		if (task.type != type)
		{
			return;
		}
		task.progress += amount;
		if (task.progress >= task.target && mission.currentTask < mission.tasks.Length - 1)
		{
			mission.currentTask++;
		}
	}
}
