// The host example: does the engine's part for the scripts. It starts with the menu scene loaded,
// then takes one command a line from standard input until its end (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Loads the menu scene awake but runs no frame, so Start and Update methods run only once a
	/// frames command steps the engine. Reading stops at end of input, when ReadLine gives null.
	/// </summary>
	public static void Main()
	{
		Scenes.Start();
		for (string line; (line = Console.ReadLine()) != null;) Run(line);
	}

	public static void Run(string line)
	{
		// Splits into at most four words, so the fourth keeps the rest of the line with its
		// spaces: "set Info text Hello there" sets text to "Hello there".
		string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			Command(words);
		}
		catch (Exception e)
		{
			// Methods run through reflection arrive wrapped, so the script's own exception is
			// printed instead. No failing command ends the input loop.
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}
	}

	static void Command(string[] w)
	{
		string command = w.Length == 0 ? "" : w[0];
		if (command == "") return;
		// Each frame lasts 1/60 second, so "frames 120" moves Time.time on by 2 seconds at
		// timeScale 1. Zero or a negative count runs no frame, and a bad number throws into Run's
		// catch.
		if (command == "frames" && w.Length == 2)
			for (int i = int.Parse(w[1]); i > 0; i--) Engine.Step(1 / 60f);
		else if (command == "call" && w.Length >= 3) Call(Find(w[1]), w[2], w.Length > 3 ? w[3] : null);
		else if (command == "set" && w.Length == 4) Set(Find(w[1]), w[2], w[3]);
		else if (command == "click" && w.Length == 2) Click(Find(w[1]));
		else if (command == "show" && w.Length == 1)
		{
			Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", timeScale " + Time.timeScale);
			foreach (GameObject go in Engine.Objects.Where(o => o.transform.parent == null)) Show(go, "  ");
		}
		else if (command == "prefs" && w.Length == 1)
			foreach (var pref in Engine.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal)) Console.WriteLine(pref.Key + " = " + pref.Value);
		else Console.WriteLine("Unknown command: " + string.Join(" ", w) + " (frames N, call, set, click, show, prefs)");
	}

	/// <summary>
	/// Matches the exact name in creation order, so when two objects share a name the earliest one
	/// wins.
	/// </summary>
	static GameObject Find(string name) =>
		Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);

	/// <summary>The public method on the first component that has it, as a UI button's inspector call.</summary>
	static void Call(GameObject go, string method, string arg)
	{
		// Whether an argument was given picks the parameter count, 0 or 1. Components are tried in
		// order, Transform first, and the first one with a matching public method takes the call.
		int count = arg == null ? 0 : 1;
		foreach (Component c in go.GetComponents<Component>())
		{
			MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
			if (m == null) continue;
			object result = m.Invoke(c, count == 0 ? null : new[] { Value(arg, m.GetParameters()[0].ParameterType) });
			// A void method prints nothing; any other result is printed, and null prints as an
			// empty line.
			if (m.ReturnType != typeof(void)) Console.WriteLine(result);
			return;
		}
		throw new ArgumentException(go.name + " has no public method " + method + " with " + count + " parameter(s)");
	}

	static void Set(GameObject go, string member, string value)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			FieldInfo field = c.GetType().GetField(member);
			PropertyInfo property = c.GetType().GetProperty(member);
			// A field wins over a property of the same name. A read-only property is passed over,
			// and the next component is tried.
			if (field != null) field.SetValue(c, Value(value, field.FieldType));
			else if (property != null && property.CanWrite) property.SetValue(c, Value(value, property.PropertyType));
			else continue;
			return;
		}
		throw new ArgumentException(go.name + " has no public member " + member);
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same on any machine. Types a string can't convert
	/// to, such as enums or Vector3, throw, and Run prints the error.
	/// </summary>
	static object Value(string text, Type type) => Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

	/// <summary>As the engine's UI: an inactive object or a disabled or not interactable button takes no click.</summary>
	static void Click(GameObject go)
	{
		Button button = go.GetComponent<Button>();
		if (button != null && go.activeInHierarchy && button.enabled && button.interactable) button.onClick.Invoke();
		else Console.WriteLine(go.name + " can't be clicked now");
	}

	static void Show(GameObject go, string indent)
	{
		// Checking activeSelf is enough here: an inactive object is skipped with its whole
		// subtree, so children are reached only through active parents.
		if (!go.activeSelf) return;
		Text text = go.GetComponent<Text>();
		Image image = go.GetComponent<Image>();
		Console.WriteLine(indent + go.name + (text != null ? ": \"" + text.text + "\"" : "")
			+ (image != null ? ": " + (image.sprite?.name ?? "no sprite") + ", fill " + image.fillAmount : ""));
		for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "  ");
	}
}
