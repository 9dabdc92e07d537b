// Stand-in for the Unity engine (no rendering, physics or sound): the object model, its null and the scripts' coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// The engine's null: a destroyed Object equals null and converts to false.
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Destruction happens at once here: children, then components, are removed and marked
		/// destroyed before the call returns, while Unity defers the actual destruction until after
		/// the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (Component c in go.components.ToArray()) Destroy(c);
				go.transform.parent = null;
				Engine.objects.Remove(go);
			}
			else if (obj is MonoBehaviour b && b.awoken) Engine.Call(b, "OnDestroy");
			obj.destroyed = true;
			if (obj is Component component) component.gameObject.components.Remove(component);
			Engine.Prune();
		}

		public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;

		/// <summary>The first component of type T on an active object.</summary>
		public static T FindObjectOfType<T>() where T : Object =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			if (!value) Engine.Prune();
			else if (Engine.building == null)
				foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>(false)) Engine.Awake(b);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this, name = name };
			components.Add(c);
			if (c is MonoBehaviour b)
			{
				if (Engine.building != null) Engine.building.Add(b);
				else if (activeInHierarchy) Engine.Awake(b);
			}
			return c;
		}

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			if (includeInactive || activeInHierarchy)
			{
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			}
			return found.ToArray();
		}

		/// <summary>Calls the named method on every script of this object and its active children.</summary>
		public void BroadcastMessage(string methodName)
		{
			// A method name that no script has passes silently here, while Unity's default
			// BroadcastMessage logs an error when no receiver is found.
			foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>(false)) Engine.Call(b, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so changing it calls no OnEnable or OnDisable, which Unity calls
		/// when a behaviour's enabled changes.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the routine at once up to its first yield; the frame loop goes on with it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.Write("Coroutine couldn't be started because the game object '" + name + "' is inactive!", "", LogType.Error);
				return null;
			}
			var c = new Coroutine { routine = routine, owner = this };
			Engine.coroutines.Add(c);
			c.Next();
			return c;
		}

		public void StopCoroutine(Coroutine routine) => Engine.coroutines.Remove(routine);
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal int frame;
		internal float resumeAt;

		// null or 0 waits a frame; WaitForSeconds waits in scaled time.
		internal void Next()
		{
			frame = Engine.frame;
			bool more = false;
			Engine.Guard(() => more = routine.MoveNext());
			if (!more) Engine.coroutines.Remove(this);
			else resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>A Transform's local values are its world values: nothing is combined through parents.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Vector3 forward => localRotation * Vector3.forward;
		public Vector3 up => localRotation * Vector3.up;
		public void LookAt(Transform target, Vector3 worldUp) => localRotation = Quaternion.LookRotation(target.position - position, worldUp);
	}
}
