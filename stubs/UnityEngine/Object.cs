// Stand-in for the Unity engine: members the game calls only. Written from the game's calls,
// not from the engine's source. Objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		internal string _name = "";

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a._destroyed;
			bool bn = (object)b == null || b._destroyed;
			if (an || bn)
			{
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return (object)o != null && !o._destroyed; }

		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		/// <summary>
		/// Only the name is returned in this stub; Unity appends the type in brackets after the
		/// name.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null); }

		public static Object Instantiate(Object original, Transform parent) { return Cloner.Instantiate(original, parent); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null); }

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent); }

		/// <summary>Destroyed at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) Engine.QueueDestroy(obj);
		}

		/// <summary>
		/// The delay is ignored, so the object goes at the end of the current frame; Unity waits
		/// the given seconds first.
		/// </summary>
		public static void Destroy(Object obj, float delay) { Destroy(obj); }

		public static void DestroyImmediate(Object obj)
		{
			if (obj) Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// A child's root is kept here; Unity keeps only root objects and logs a warning,
			// leaving a child unmarked.
			if (go != null) go.transform.root.gameObject._keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _keep;
		internal bool _asset;
		internal bool _pending;
		internal int _order;
		internal Transform _transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			_name = name;
			// Every object gets a RectTransform in this stub, where Unity gives a plain Transform
			// unless one is asked for.
			_transform = new RectTransform();
			_transform._gameObject = this;
			_components.Add(_transform);
			Engine.Register(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return _transform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (_destroyed || !_activeSelf) return false;
				Transform p = _transform._parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		/// <summary>Active in a scene (not a prefab asset, not waiting for its scene to be built).</summary>
		internal bool Live { get { return !_asset && !_pending && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = Live;
			_activeSelf = value;
			bool now = Live;
			if (!was && now) Engine.Activate(this);
			else if (was && !now) Engine.Deactivate(this);
		}

		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = AddRaw(type);
			Engine.ComponentAdded(c);
			return c;
		}

		internal Component AddRaw(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return _transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
			{
				if (!c._destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in _components)
			{
				if (!c._destroyed && c is T) list.Add((T)(object)c);
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go._components)
			{
				if (!c._destroyed && c is T) list.Add((T)(object)c);
			}
			foreach (Transform child in go._transform._children.ToArray())
			{
				Collect(child.gameObject, includeInactive, list);
			}
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in _components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb._destroyed)
				{
					Engine.Call(mb, methodName, value == null ? new object[0] : new[] { value });
				}
			}
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in Engine.Roots())
				{
					if (root.name == parts[0] && root.Live)
					{
						Transform t = root.transform.Find(parts[1]);
						if (t != null && t.gameObject.Live) return t.gameObject;
					}
				}
				return null;
			}
			foreach (GameObject go in Engine.Objects())
			{
				if (go.name == name && go.Live) return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string t)
		{
			foreach (GameObject go in Engine.Objects())
			{
				if (go.tag == t && go.Live) return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string t) { return FindGameObjectWithTag(t); }
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }

		public virtual Transform transform { get { return _gameObject._transform; } }

		public override string name
		{
			get { return _gameObject.name; }
			set { _gameObject.name = value; }
		}

		public string tag
		{
			get { return _gameObject.tag; }
			set { _gameObject.tag = value; }
		}

		public bool CompareTag(string t) { return _gameObject.tag == t; }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }

		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }

		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }

		public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && _gameObject.Live && mb._awoken)
				{
					if (value) Engine.Activate(_gameObject);
					else Engine.Disable(mb);
				}
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && _gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _enableSent;
		internal bool _started;
		internal int _order;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine._done = true;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.StopCoroutines(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, null);
		}

		public void Invoke(string methodName, float time)
		{
			// Invoke runs as a coroutine here, so StopAllCoroutines and StopCoroutine cancel it;
			// in Unity it is separate from coroutines and only CancelInvoke stops it.
			StartCoroutine(InvokeLater(methodName, time));
		}

		IEnumerator InvokeLater(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is dropped, so AddComponent in this stub never adds the required component,
		/// unlike Unity, which adds it along with the component.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
