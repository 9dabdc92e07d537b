/*
 * Holds the interface type the scene uses. Instance caches the first active InterfaceChanger and
 * looks again once that one is destroyed.
 */
using UnityEngine;

public enum InterfaceTypes
{
	Any, Standard, Alternative
}

public class InterfaceChanger : MonoBehaviour
{
	static InterfaceChanger instance;
	public static InterfaceChanger Instance => instance != null ? instance : (instance = FindObjectOfType<InterfaceChanger>());

	public InterfaceTypes interfaceType;
}
