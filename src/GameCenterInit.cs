/*
 * Unity component whose Awake callback is empty, so it does no setup.
 */
using UnityEngine;

public class GameCenterInit : MonoBehaviour
{
    private void Awake()
    {
    }
}
