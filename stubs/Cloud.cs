// Stand-ins for the cloud service (no cloud here): no cloud book is ever loaded.
using UnityEngine;

public static class LANRIDORCloud
{
	public static string currentBookId;
}

public class CloudHelper : MonoBehaviour
{
	public static CloudHelper Instance => FindObjectOfType<CloudHelper>();
	public void LoadData() => Debug.Log("Cloud: no cloud here, local data kept");
}
