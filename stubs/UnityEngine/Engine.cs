// Stand-in for the Unity engine (no rendering, physics or sound): the host side, not engine API.
// The host registers its scenes and steps frames; the scripts' life cycle runs from here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
		// Behaviours added while a scene is built: they get Awake once the whole scene stands.
		internal static List<MonoBehaviour> building;
		internal static (string name, Action build)[] scenes;
		internal static int pendingScene = -1, frame;
		internal static Scene activeScene;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static IReadOnlyList<GameObject> Objects => objects;
		public static IReadOnlyDictionary<string, int> Prefs => prefs;

		/// <summary>A fresh run: no objects, empty PlayerPrefs, clocks at 0; registers the scenes in build order and loads the first.</summary>
		public static void Start(params (string name, Action build)[] sceneList)
		{
			foreach (GameObject o in objects.ToArray()) Object.Destroy(o);
			coroutines.Clear();
			prefs.Clear();
			Application.logMessageReceived = null;
			SceneManager.sceneLoaded = null;
			Time.timeScale = 1;
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0;
			frame = 0;
			scenes = sceneList;
			Load(0);
		}

		/// <summary>Runs one frame of the given length: Start, Update, coroutines, LateUpdate, then a requested scene load.</summary>
		public static void Step(float seconds)
		{
			frame++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += seconds;
			foreach (MonoBehaviour b in Live())
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in Live()) Call(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && c.frame < frame && Time.time >= c.resumeAt) c.Next();
			foreach (MonoBehaviour b in Live()) Call(b, "LateUpdate");
			if (pendingScene >= 0) Load(pendingScene);
		}

		static IEnumerable<MonoBehaviour> Live() => objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>()
			.Where(b => b.enabled && b.awoken && !b.destroyed && b.gameObject.activeInHierarchy);

		static void Load(int index)
		{
			pendingScene = -1;
			foreach (GameObject o in objects.Where(o => !o.kept && o.transform.parent == null).ToArray()) Object.Destroy(o);
			activeScene = new Scene { name = scenes[index].name, buildIndex = index };
			building = new List<MonoBehaviour>();
			scenes[index].build();
			List<MonoBehaviour> built = building;
			building = null;
			foreach (MonoBehaviour b in built)
				if (b.gameObject.activeInHierarchy) Awake(b);
			foreach (Delegate handler in SceneManager.sceneLoaded?.GetInvocationList() ?? new Delegate[0])
				Guard(() => ((UnityAction<Scene, LoadSceneMode>)handler)(activeScene, LoadSceneMode.Single));
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken || b.destroyed) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		/// <summary>Calls a script's own method of that name (also private, also inherited), as the engine does by name.</summary>
		internal static void Call(MonoBehaviour b, string name)
		{
			if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(b.GetType(), name)] = m;
			}
			if (m != null) Guard(() => m.Invoke(b, null));
		}

		/// <summary>Catches and logs what a script throws, as the engine does, so the loop goes on.</summary>
		internal static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Debug.Write(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
			}
		}

		/// <summary>Coroutines stop when their object is deactivated or destroyed.</summary>
		internal static void Prune() => coroutines.RemoveAll(c => c.owner.destroyed || !c.owner.gameObject.activeInHierarchy);
	}
}
