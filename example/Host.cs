// The host: plays the engine's part for typed commands (wait, tap, drag, key, show, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	/// <summary>Runs one command line; false when the run should end.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return !EngineHost.QuitRequested;
		switch (words[0])
		{
			case "wait":
				EngineHost.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "tap":
				Tap(words[1], words.Length > 2 ? words[2] : null, words.Length > 3 ? string.Join(" ", words, 3, words.Length - 3) : null);
				break;
			case "drag":
				Drag(Num(words[1]), Num(words[2]), Num(words[3]), Num(words[4]));
				break;
			case "key":
				EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				EngineHost.Frame();
				break;
			case "show":
				Console.Write(Show());
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
		return !EngineHost.QuitRequested;
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Drag(float x0, float y0, float x1, float y1)
	{
		EngineHost.PointerDown(x0, y0);
		EngineHost.Frame();
		for (int i = 1; i <= 10; i++)
		{
			EngineHost.PointerMove(x0 + (x1 - x0) * i / 10f, y0 + (y1 - y0) * i / 10f);
			EngineHost.Frame();
		}
		EngineHost.PointerUp(x1, y1);
		EngineHost.Frame();
	}

	/// <summary>
	/// Finds an object by name or path; "NAME#k" takes the k-th of that name. Inactive objects
	/// count only when asked for (an argument, as a button's inspector reference would).
	/// </summary>
	public static GameObject Find(string name, bool includeInactive = false)
	{
		int nth = 1;
		int hash = name.LastIndexOf('#');
		if (hash > 0)
		{
			nth = int.Parse(name.Substring(hash + 1));
			name = name.Substring(0, hash);
		}
		foreach (GameObject go in AllObjects())
		{
			if (!includeInactive && !go.activeInHierarchy) continue;
			if ((go.name == name || PathOf(go) == name || PathOf(go).EndsWith("/" + name)) && --nth == 0) return go;
		}
		return null;
	}

	static List<GameObject> AllObjects()
	{
		List<GameObject> list = new List<GameObject>();
		foreach (GameObject root in Roots()) Walk(root.transform, list);
		return list;
	}

	static List<GameObject> Roots()
	{
		List<GameObject> roots = new List<GameObject>();
		foreach (GameObject go in EngineHost.AllSceneObjects())
		{
			if (go.transform.parent == null) roots.Add(go);
		}
		return roots;
	}

	static void Walk(Transform t, List<GameObject> list)
	{
		list.Add(t.gameObject);
		foreach (Transform c in t) Walk(c, list);
	}

	public static string PathOf(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}

	/// <summary>
	/// With a method: calls it on the object or its first component that has it, as a UI button
	/// does, then runs one frame; an inactive object is taken when no active one matches, as a
	/// button's inspector reference reaches it. Without: a pointer click on its click handlers.
	/// </summary>
	public static void Tap(string name, string method = null, string arg = null)
	{
		GameObject go = Find(name);
		if (go == null && method != null) go = Find(name, true);
		if (go == null)
		{
			Console.WriteLine((method == null ? "tap: no active object " : "tap: no object ") + name);
			return;
		}
		if (method == null)
		{
			foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>())
			{
				h.OnPointerClick(new PointerEventData(EventSystem.current));
			}
			EngineHost.Frame();
			return;
		}
		List<object> targets = new List<object> { go };
		targets.AddRange(go.GetComponents<Component>());
		foreach (object target in targets)
		{
			foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != method || ps.Length != (arg == null ? 0 : 1)) continue;
				object value;
				if (arg != null && !Convert(arg, ps[0].ParameterType, out value)) continue;
				try
				{
					m.Invoke(target, arg == null ? null : new[] { Convert(arg, ps[0].ParameterType) });
				}
				catch (TargetInvocationException e)
				{
					EngineHost.Errors.Add(e.InnerException.ToString());
					Console.Error.WriteLine("error: " + e.InnerException);
				}
				EngineHost.Frame();
				return;
			}
		}
		Console.WriteLine("tap: " + name + " has no method " + method);
	}

	static object Convert(string arg, Type type)
	{
		object v;
		Convert(arg, type, out v);
		return v;
	}

	static bool Convert(string arg, Type type, out object value)
	{
		value = null;
		if (type == typeof(int)) { int i; bool ok = int.TryParse(arg, out i); value = i; return ok; }
		if (type == typeof(float)) { float f; bool ok = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f); value = f; return ok; }
		if (type == typeof(bool)) { bool b; bool ok = bool.TryParse(arg, out b); value = b; return ok; }
		if (type == typeof(string)) { value = arg; return true; }
		if (type.IsEnum) { try { value = Enum.Parse(type, arg); return true; } catch (ArgumentException) { return false; } }
		GameObject go = Find(arg, true);
		if (go == null) return false;
		if (type == typeof(GameObject)) value = go;
		else if (typeof(Component).IsAssignableFrom(type)) value = go.GetComponent(type);
		return value != null;
	}

	/// <summary>The loaded scene's name, then "path: text" for every active Text that is not empty.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("scene: ").Append(EngineHost.ActiveScene).Append('\n');
		foreach (GameObject go in AllObjects())
		{
			if (!go.activeInHierarchy) continue;
			foreach (Text t in go.GetComponents<Text>())
			{
				if (t.enabled && !string.IsNullOrEmpty(t.text)) sb.Append(PathOf(go)).Append(": ").Append(t.text).Append('\n');
			}
		}
		return sb.ToString();
	}
}
