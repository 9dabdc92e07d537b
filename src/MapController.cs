using UnityEngine;

public class MapController : MonoBehaviour
{
	public Camera mapCamera;

	/// <summary>
	/// Centres the map camera over the player, keeping the camera's height.
	/// </summary>
	public void OnOpen()
	{
		Vector3 player = Player.Instance.transform.position;
		mapCamera.transform.position = new Vector3(player.x, mapCamera.transform.position.y, player.z);
	}
}
