// Stand-in for the ad service's show side (no ads here): logs what it is asked, and raises AdShown for
// each ad it is asked to show.
using System;
using UnityEngine;

public class GBNHZshow
{
	public static readonly GBNHZshow Instance = new GBNHZshow();
	public event Action AdShown;

	public void SetGameSceneFlag(bool flag) => Debug.Log("Ads: game scene flag " + flag);
	public void StartIntervalAd() => Debug.Log("Ads: interval ads on");
	public void PauseIntervalAd() => Debug.Log("Ads: interval ads paused");

	public void Show(string place)
	{
		Debug.Log("Ads: show " + place);
		AdShown?.Invoke();
	}
}
