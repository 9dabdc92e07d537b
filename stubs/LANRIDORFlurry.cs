// Stand-in for the analytics service (no analytics here): logs each event's name.
using UnityEngine;

public class LANRIDORFlurry
{
	public static readonly LANRIDORFlurry Instance = new LANRIDORFlurry();
	public void pSetEventStr(string eventName) => Debug.Log("Analytics: " + eventName);
}
