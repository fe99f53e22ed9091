// Stand-in for the Unity engine: members the game calls only. Written from the game's calls,
// not from the engine's source. Instantiate's hierarchy clone and the blank parts that a scene
// whose art is missing would hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serialized
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>Public or [SerializeField] instance fields, not [NonSerialized], not delegates.</summary>
		internal static IEnumerable<FieldInfo> Fields(Type type, Type stop)
		{
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					list.Add(f);
				}
			}
			return list;
		}

		internal static bool IsSerializableClass(Type t)
		{
			return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !t.IsArray
				&& t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		internal static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		internal static object New(Type t)
		{
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				return Activator.CreateInstance(t, true);
			}
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		internal static bool IsEngine(Type t) { return t.Assembly == typeof(Object).Assembly; }
	}

	internal static class Cloner
	{
		static readonly object Skip = new object();

		internal static Object Instantiate(Object original, Transform parent)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component[]> pairs = new List<Component[]>();
			Engine._building++;
			GameObject copy;
			try
			{
				copy = CloneObject(src, parent, map, pairs);
				copy.name = src.name + "(Clone)";
				if (parent == null)
				{
					copy.transform._localPosition = src.transform.position;
					copy.transform._localRotation = src.transform.rotation;
				}
				foreach (Component[] p in pairs) CopyComponent(p[0], p[1], map);
			}
			finally
			{
				Engine._building--;
			}
			foreach (Component[] p in pairs)
			{
				MonoBehaviour mb = p[1] as MonoBehaviour;
				if (mb != null) Engine.RegisterBehaviour(mb);
			}
			if (Engine._building == 0)
			{
				foreach (Object o in map.Values)
				{
					GameObject go = o as GameObject;
					if (go == null) continue;
					go._pending = false;
					Engine._built.Remove(go);
				}
				// Awake and OnEnable run once the clone is whole.
				if (copy.Live) Engine.Activate(copy);
			}
			if (original is GameObject) return copy;
			return map[original];
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component[]> pairs)
		{
			GameObject dst = new GameObject(src.name);
			dst._activeSelf = src._activeSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			Transform st = src.transform, dt = dst.transform;
			dt._localPosition = st._localPosition;
			dt._localRotation = st._localRotation;
			dt._localScale = st._localScale;
			((RectTransform)dt).sizeDelta = ((RectTransform)st).sizeDelta;
			if (parent != null)
			{
				dt._parent = parent;
				parent._children.Add(dt);
			}
			map[src] = dst;
			map[st] = dt;
			foreach (Component c in src._components)
			{
				if (c is Transform || c._destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n._gameObject = dst;
				dst._components.Add(n);
				map[c] = n;
				pairs.Add(new[] { c, n });
			}
			foreach (Transform child in st._children)
			{
				if (!child._destroyed) CloneObject(child.gameObject, dt, map, pairs);
			}
			return dst;
		}

		static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
		{
			Behaviour sb = src as Behaviour;
			if (sb != null) ((Behaviour)dst)._enabled = sb._enabled;
			Type type = src.GetType();
			if (Serialized.IsEngine(type))
			{
				// engine parts: their whole state
				for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly) continue;
						object v = f.GetValue(src);
						if (v is Object) v = Remap((Object)v, map);
						else if (v is IDictionary || (v != null && Serialized.IsList(v.GetType()))) v = Activator.CreateInstance(v.GetType(), v);
						else if (v is Array) v = CopyValue(v, f.FieldType, map);
						f.SetValue(dst, v);
					}
				}
				return;
			}
			foreach (FieldInfo f in Serialized.Fields(type, typeof(MonoBehaviour)))
			{
				object v = CopyValue(f.GetValue(src), f.FieldType, map);
				if (v != Skip) f.SetValue(dst, v);
			}
		}

		static Object Remap(Object o, Dictionary<Object, Object> map)
		{
			Object r;
			return o != null && map.TryGetValue(o, out r) ? r : o;
		}

		static object CopyValue(object v, Type type, Dictionary<Object, Object> map)
		{
			// A null field stays null in the copy, while Unity's serializer gives a null array,
			// List or [Serializable] class field in a script an empty array, an empty list or a
			// new instance.
			if (v == null) return null;
			if (v is Object) return Remap((Object)v, map);
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Type et = t.GetElementType();
				Array n = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = CopyValue(a.GetValue(i), et, map);
					if (e != Skip) n.SetValue(e, i);
				}
				return n;
			}
			if (Serialized.IsList(t))
			{
				IList l = (IList)v;
				IList n = (IList)Activator.CreateInstance(t);
				Type et = t.GetGenericArguments()[0];
				foreach (object e in l)
				{
					object c = CopyValue(e, et, map);
					n.Add(c == Skip ? null : c);
				}
				return n;
			}
			if (Serialized.IsSerializableClass(t))
			{
				object n = Serialized.New(t);
				foreach (FieldInfo f in Serialized.Fields(t, null))
				{
					object c = CopyValue(f.GetValue(v), f.FieldType, map);
					if (c != Skip) f.SetValue(n, c);
				}
				return n;
			}
			return Skip;
		}
	}

	/// <summary>
	/// Fills every serialized field a scene builder left unset with a blank part: engine
	/// components get a child named after the field path, game objects an inactive child, assets a
	/// blank asset, arrays five blank elements, [Serializable] classes a new instance, strings "".
	/// Fields typed as the game's own scripts stay unset.
	/// </summary>
	internal static class Placeholders
	{
		/// <summary>
		/// Unity leaves an unassigned reference field null, and code that uses it throws; here that
		/// code gets the blank part instead.
		/// </summary>
		internal static void Fill(MonoBehaviour mb)
		{
			FillObject(mb, mb.GetType(), typeof(MonoBehaviour), mb.gameObject, "");
		}

		static void FillObject(object target, Type type, Type stop, GameObject owner, string prefix)
		{
			foreach (FieldInfo f in Serialized.Fields(type, stop))
			{
				object v = f.GetValue(target);
				object n = FillValue(v, f.FieldType, owner, prefix + f.Name);
				if (n != null && !ReferenceEquals(n, v)) f.SetValue(target, n);
			}
		}

		static object FillValue(object v, Type type, GameObject owner, string path)
		{
			if (type == typeof(string)) return v ?? "";
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (v != null) return v;
				return Blank(type, owner, path);
			}
			if (type.IsArray)
			{
				Type et = type.GetElementType();
				Array a = (Array)v;
				if (a == null)
				{
					if (typeof(Object).IsAssignableFrom(et) && !Serialized.IsEngine(et)) return null;
					a = Array.CreateInstance(et, 5);
				}
				for (int i = 0; i < a.Length; i++)
				{
					object e = FillValue(a.GetValue(i), et, owner, path + "[" + i + "]");
					if (e != null) a.SetValue(e, i);
				}
				return a;
			}
			if (Serialized.IsSerializableClass(type))
			{
				if (Serialized.IsEngine(type)) return v ?? Serialized.New(type);
				if (v == null) v = Serialized.New(type);
				FillObject(v, type, null, owner, path + ".");
				return v;
			}
			return v;
		}

		static Object Blank(Type type, GameObject owner, string path)
		{
			if (!Serialized.IsEngine(type) || type.IsAbstract && type != typeof(Object)) return null;
			if (type == typeof(GameObject))
			{
				GameObject go = Child(owner, path);
				go._activeSelf = false;
				return go;
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = Child(owner, path);
				if (type == typeof(Animator)) go._activeSelf = false;
				return go.AddRaw(type);
			}
			if (type == typeof(Object)) return null;
			return (Object)Activator.CreateInstance(type, true);
		}

		static GameObject Child(GameObject owner, string path)
		{
			GameObject go = new GameObject(path);
			go._transform._parent = owner._transform;
			owner._transform._children.Add(go._transform);
			if (owner._asset) go._asset = true;
			return go;
		}
	}
}
