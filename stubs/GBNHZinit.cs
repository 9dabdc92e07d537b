// Stand-in for the ad service's start-up object and its remote values (no ad network here): it counts
// as loaded in its Start, and answers each key with the value that its scene set for it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GBNHZinit : MonoBehaviour
{
	public string[] keys;
	public float[] values;
	static readonly List<Action<bool>> listeners = new List<Action<bool>>();
	static GBNHZinit loaded;

	void Start()
	{
		loaded = this;
		foreach (Action<bool> listener in listeners.ToArray()) listener(true);
	}

	public static void AddOnLoadListener(Action<bool> listener)
	{
		if (loaded != null) listener(true);
		else listeners.Add(listener);
	}

	public static void RemoveOnLoadListener(Action<bool> listener) => listeners.Remove(listener);

	/// <summary>The scene's value for the key, 0 for a key it lacks.</summary>
	public static float GetDelay(string key)
	{
		GBNHZinit init = FindObjectOfType<GBNHZinit>();
		int i = init == null ? -1 : Array.IndexOf(init.keys, key);
		return i < 0 ? 0 : init.values[i];
	}
}
