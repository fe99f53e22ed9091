// Stand-in for the Unity engine: members the game calls only. Written from the game's calls,
// not from the engine's source. The object registry, the lifecycle messages, coroutines, the
// frame loop and scene loading; EngineHost is the host's side of it (stand-in only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<Object> _toDestroy = new List<Object>();
		static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		internal static readonly List<GameObject> _built = new List<GameObject>();
		static int _order;
		internal static int _building;
		internal static int _frame;
		internal static bool _inEndOfFrame;

		internal static IEnumerable<GameObject> Objects() { return _objects.ToArray(); }

		internal static List<GameObject> Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in _objects)
			{
				if (go._transform._parent == null && !go._asset) roots.Add(go);
			}
			return roots;
		}

		internal static IEnumerable<T> Live<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in _objects.ToArray())
			{
				if (!go.Live) continue;
				foreach (Component c in go._components)
				{
					if (c is T && !c._destroyed) list.Add((T)c);
				}
			}
			return list;
		}

		internal static void Register(GameObject go)
		{
			go._order = ++_order;
			_objects.Add(go);
			if (_building > 0)
			{
				go._pending = true;
				_built.Add(go);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			RegisterBehaviour(mb);
			if (c.gameObject.Live) Wake(mb);
		}

		internal static void RegisterBehaviour(MonoBehaviour mb)
		{
			mb._order = ++_order;
			_behaviours.Add(mb);
		}

		internal static void MarkAsset(GameObject go)
		{
			go._asset = true;
			foreach (Transform t in go._transform._children) MarkAsset(t.gameObject);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb._awoken)
			{
				mb._awoken = true;
				Call(mb, "Awake");
			}
			if (mb._enabled && !mb._enableSent && !mb._destroyed && mb.gameObject.Live)
			{
				mb._enableSent = true;
				Call(mb, "OnEnable");
			}
		}

		internal static void Activate(GameObject go)
		{
			if (!go.Live) return;
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb._destroyed && go.Live) Wake(mb);
			}
			foreach (Transform child in go._transform._children.ToArray())
			{
				if (child.gameObject._activeSelf) Activate(child.gameObject);
			}
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb._destroyed) continue;
				StopCoroutines(mb, null);
				Disable(mb);
			}
			foreach (Transform child in go._transform._children.ToArray())
			{
				if (child.gameObject._activeSelf) Deactivate(child.gameObject);
			}
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb._enableSent) return;
			mb._enableSent = false;
			Call(mb, "OnDisable");
		}

		/// <summary>
		/// Sends a message: the method is looked up by name on the most derived type that declares
		/// it, private ones in base classes included.
		/// </summary>
		internal static object Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Error(mb.GetType().Name + "." + name + ": " + e.InnerException);
				return null;
			}
		}

		internal static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (_methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			_methods[key] = found;
			return found;
		}

		internal static void Error(string message)
		{
			EngineHost.Errors.Add(message);
			Console.Error.WriteLine("error: " + message);
		}

		// ---------------- destroy ----------------

		internal static void QueueDestroy(Object obj)
		{
			if (!_toDestroy.Contains(obj)) _toDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj._destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.Live) Deactivate(go);
				Kill(go);
				if (go._transform._parent != null) go._transform._parent._children.Remove(go._transform);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					StopCoroutines(mb, null);
					Disable(mb);
					if (mb._awoken) Call(mb, "OnDestroy");
					_behaviours.Remove(mb);
				}
				c._destroyed = true;
				c.gameObject._components.Remove(c);
				return;
			}
			obj._destroyed = true;
		}

		static void Kill(GameObject go)
		{
			foreach (Transform child in go._transform._children.ToArray()) Kill(child.gameObject);
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					StopCoroutines(mb, null);
					if (mb._awoken) Call(mb, "OnDestroy");
					_behaviours.Remove(mb);
				}
				c._destroyed = true;
			}
			go._destroyed = true;
			_objects.Remove(go);
		}

		// ---------------- coroutines ----------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			if (!owner.gameObject.Live)
			{
				Error("Coroutine couldn't be started because " + owner.name + " is inactive");
				// This stub hands back a finished coroutine, while Unity logs the error and
				// returns null.
				co._done = true;
				return co;
			}
			_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in _coroutines)
			{
				if (co._owner == owner && (routine == null || co._stack.Contains(routine))) co._done = true;
			}
		}

		static void Step(Coroutine co)
		{
			while (!co._done)
			{
				IEnumerator top = co._stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Error(co._owner.GetType().Name + " coroutine: " + e);
					co._done = true;
					return;
				}
				if (co._done) return;
				if (!more)
				{
					co._stack.Pop();
					if (co._stack.Count == 0)
					{
						co._done = true;
						return;
					}
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null && !(y is CustomYieldInstruction))
				{
					co._stack.Push(nested);
					continue;
				}
				co._wait = y;
				co._frame = _frame;
				co._endOfFrame = _inEndOfFrame;
				WaitForSeconds ws = y as WaitForSeconds;
				if (ws != null) co._resumeAt = Time._time + ws._seconds;
				return;
			}
		}

		enum Phase { Update, Fixed, EndOfFrame }

		static bool Ready(Coroutine co, Phase phase)
		{
			object w = co._wait;
			if (w is WaitForFixedUpdate) return phase == Phase.Fixed;
			if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame && !(co._frame == _frame && co._endOfFrame);
			if (phase != Phase.Update || co._frame == _frame) return false;
			if (w is WaitForSeconds) return Time._time >= co._resumeAt - 1e-6;
			WaitUntil wu = w as WaitUntil;
			if (wu != null) return wu._predicate();
			AsyncOperation op = w as AsyncOperation;
			if (op != null) return op.isDone;
			Coroutine other = w as Coroutine;
			if (other != null) return other._done;
			CustomYieldInstruction cy = w as CustomYieldInstruction;
			if (cy != null) return !cy.keepWaiting;
			return true;
		}

		static void RunCoroutines(Phase phase)
		{
			foreach (Coroutine co in _coroutines.ToArray())
			{
				if (co._done || !co._owner || !co._owner.gameObject.Live) continue;
				if (Ready(co, phase)) Step(co);
			}
			_coroutines.RemoveAll(c => c._done || !c._owner);
		}

		// ---------------- frame loop ----------------

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in _behaviours.ToArray())
				{
					if (!mb._started && mb._awoken && mb._enabled && !mb._destroyed && mb.gameObject.Live)
					{
						mb._started = true;
						any = true;
						Call(mb, "Start");
					}
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in _behaviours.ToArray())
			{
				if (mb._started && mb._enabled && !mb._destroyed && mb.gameObject.Live) Call(mb, message);
			}
		}

		internal static void Frame()
		{
			_frame++;
			Time.BeginFrame();
			RunStarts();
			Time._fixedAccumulator += Time._deltaTime;
			while (Time._fixedAccumulator >= Time.fixedDeltaTime - 1e-7)
			{
				Time._fixedAccumulator -= Time.fixedDeltaTime;
				Time._inFixed = true;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				RunCoroutines(Phase.Fixed);
				Time._inFixed = false;
			}
			RunStarts();
			Broadcast("Update");
			RunCoroutines(Phase.Update);
			Broadcast("LateUpdate");
			_inEndOfFrame = true;
			RunCoroutines(Phase.EndOfFrame);
			_inEndOfFrame = false;
			Input.EndFrame();
			while (_toDestroy.Count > 0)
			{
				Object[] list = _toDestroy.ToArray();
				_toDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			SceneManagement.SceneManager.ProcessPending();
		}

		// ---------------- scenes and building ----------------

		internal static void Build(Action builder)
		{
			_building++;
			try
			{
				builder();
			}
			finally
			{
				_building--;
			}
			if (_building > 0) return;
			List<GameObject> built = new List<GameObject>(_built);
			_built.Clear();
			_building++;
			foreach (GameObject go in built)
			{
				foreach (Component c in go._components.ToArray())
				{
					if (c is MonoBehaviour && !(c.GetType().Assembly == typeof(Engine).Assembly)) Placeholders.Fill((MonoBehaviour)c);
				}
			}
			_building--;
			built.AddRange(_built);
			_built.Clear();
			foreach (GameObject go in built) go._pending = false;
			foreach (GameObject go in built)
			{
				if (go._transform._parent == null || !built.Contains(go._transform._parent.gameObject)) Activate(go);
			}
		}

		internal static void UnloadScene()
		{
			foreach (GameObject go in Roots())
			{
				if (!go._keep && !go._destroyed) DestroyNow(go);
			}
		}

		internal static void Reset()
		{
			foreach (GameObject go in _objects.ToArray())
			{
				if (!go._destroyed && go._transform._parent == null) DestroyNow(go);
			}
			_objects.Clear();
			_behaviours.Clear();
			_coroutines.Clear();
			_toDestroy.Clear();
			_built.Clear();
			_building = 0;
			_frame = 0;
		}
	}

	/// <summary>The host's side of the stand-in: frames, input, scenes, resources and reset.</summary>
	public static class EngineHost
	{
		internal static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Func<GameObject>> _resources = new Dictionary<string, Func<GameObject>>();
		internal static readonly Dictionary<string, GameObject> _loaded = new Dictionary<string, GameObject>();

		public static readonly List<string> Errors = new List<string>();

		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(string name, Action builder) { _scenes[name] = builder; }

		public static void RegisterResource(string path, Func<GameObject> builder) { _resources[path] = builder; }

		/// <summary>Builds a prefab: an asset with no lifecycle, kept across loads.</summary>
		public static GameObject Prefab(Func<GameObject> builder)
		{
			GameObject root = null;
			Engine.Build(() =>
			{
				root = builder();
				Engine.MarkAsset(root);
			});
			return root;
		}

		/// <summary>Marks an object made inside a scene builder as a prefab asset.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			if (go._transform._parent != null) go._transform.SetParent(null, false);
			Engine.MarkAsset(go);
			return go;
		}

		public static void LoadScene(string name)
		{
			SceneManagement.SceneManager.LoadNow(name);
		}

		public static string ActiveScene { get { return SceneManagement.SceneManager.GetActiveScene().name; } }

		public static void Frame() { Engine.Frame(); }

		public static void RunSeconds(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60f);
			for (int i = 0; i < frames && !QuitRequested; i++) Engine.Frame();
		}

		public static void PointerDown(float x, float y) { Input.Set(new Vector3(x, y, 0), true, true, false); }

		public static void PointerMove(float x, float y) { Input.Set(new Vector3(x, y, 0), false, true, false); }

		public static void PointerUp(float x, float y) { Input.Set(new Vector3(x, y, 0), false, false, true); }

		public static void PressKey(KeyCode key) { Input._keys.Add(key); }

		public static IEnumerable<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.Objects())
			{
				if (go.Live) list.Add(go);
			}
			return list;
		}

		/// <summary>Scene objects, active or not, in creation order (prefab assets left out).</summary>
		public static IEnumerable<GameObject> AllSceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.Objects())
			{
				if (!go._asset && !go._destroyed) list.Add(go);
			}
			return list;
		}

		/// <summary>Every object gone, PlayerPrefs cleared, time and input back to the start.</summary>
		public static void Reset()
		{
			Engine.Reset();
			_loaded.Clear();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.File = null;
			Time.Reset();
			Input.Reset();
			Screen.width = 640;
			Screen.height = 960;
			Physics.Reset();
			SceneManagement.SceneManager.Reset();
			Errors.Clear();
			QuitRequested = false;
		}
	}
}
