// Stand-in for the Unity engine (no rendering): scenes, UI components and events.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public enum LoadSceneMode { Single, Additive }

	/// <summary>A load takes effect at the end of the frame: every object not kept is destroyed, the new scene is built and awake, then sceneLoaded is raised.</summary>
	public static class SceneManager
	{
		public static UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene() => Engine.activeScene;
		public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
		public static void LoadScene(string sceneName) => Engine.pendingScene = Array.FindIndex(Engine.scenes, s => s.name == sceneName);
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent();
		public bool interactable = true;
	}

	public class LayoutGroup : MonoBehaviour { }
}
