/*
 * Calls the method named by clickFunction on every component of clickObject and its children.
 */
using UnityEngine;

public class ClickBehaviour : MonoBehaviour {
	public GameObject clickObject;
	public string clickFunction = "Click";

	void Start ()
	{

	}

	public void PerformClick()
	{
		clickObject.BroadcastMessage(clickFunction);
	}

	void Update ()
	{

	}
}
