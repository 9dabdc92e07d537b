/*
 * Turns the object to face the main camera each late update and scales it by its depth in front of
 * the camera, times size, so its on-screen size stays roughly constant.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
	Camera cam;
	public float size = 1;

	void Start()
	{
		cam = Camera.main;
	}

	void LateUpdate()
	{
		if (cam == null)
		{
			cam = Camera.main;
		}

		transform.LookAt(cam.transform, cam.transform.up);
		transform.localScale = Vector3.one * CalculateGizmoScale(transform.position) * size;
		transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles);
	}

	float CalculateGizmoScale(Vector3 pos)
	{
		var dist = Vector3.Dot(pos - cam.transform.position, cam.transform.forward);
		var w = (float)cam.pixelWidth;
		var h = (float)cam.pixelHeight;
		var screenDiagonal = Mathf.Sqrt(w*w + h*h) * Mathf.Tan(cam.fieldOfView*Mathf.Deg2Rad);

		// Depth along the camera's forward axis is used rather than straight-line distance; the
		// floor keeps the scale positive at or behind the camera plane.
		return Mathf.Max(0.0001f, dist / screenDiagonal * 100);
	}
}
