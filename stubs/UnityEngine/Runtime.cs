// Stand-in for the Unity engine: members the game calls only. Written from the game's calls,
// not from the engine's source. Yield instructions, time, input, screen, PlayerPrefs, debug
// output, application, scenes and resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour _owner;
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal object _wait;
		internal int _frame;
		internal bool _endOfFrame;
		internal double _resumeAt;
		internal bool _done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			_owner = owner;
			_stack.Push(routine);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class WaitUntil : YieldInstruction
	{
		internal readonly Func<bool> _predicate;
		public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool _allow = true;
		internal bool _activating;
		internal float _progress;
		internal bool _done;

		public bool isDone { get { return _done; } }
		public float progress { get { return _progress; } }

		public bool allowSceneActivation
		{
			get { return _allow; }
			set { _allow = value; }
		}
	}

	public static class Time
	{
		internal static double _time;
		internal static float _deltaTime;
		internal static double _fixedAccumulator;
		internal static bool _inFixed;
		static float _unscaledDeltaTime;
		static double _unscaledTime;

		public const float FrameLength = 1f / 60f;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 1f / 3f;
		public static int frameCount;

		public static float deltaTime { get { return _inFixed ? fixedDeltaTime : _deltaTime; } }
		public static float time { get { return (float)_time; } }
		public static float unscaledDeltaTime { get { return _unscaledDeltaTime; } }
		public static float unscaledTime { get { return (float)_unscaledTime; } }
		public static float realtimeSinceStartup { get { return (float)_unscaledTime; } }

		internal static void BeginFrame()
		{
			// Each frame is a fixed 1/60 s and not measured time, so time, unscaledTime and
			// realtimeSinceStartup advance only as frames are stepped. Unity reads the real clock.
			frameCount++;
			_unscaledDeltaTime = FrameLength;
			_unscaledTime += FrameLength;
			_deltaTime = FrameLength * timeScale;
			_time += _deltaTime;
		}

		internal static void Reset()
		{
			_time = 0;
			_deltaTime = 0;
			_unscaledTime = 0;
			_unscaledDeltaTime = 0;
			_fixedAccumulator = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			maximumDeltaTime = 1f / 3f;
			frameCount = 0;
		}
	}

	public enum KeyCode { None, Escape, Space, Return, Backspace }

	public static class Input
	{
		static Vector3 _mouse;
		static bool _down, _held, _up;
		internal static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return _mouse; } }

		/// <summary>
		/// Only button 0 can read true in this stub, while Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
		public static bool GetMouseButton(int button) { return button == 0 && _held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }
		public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }
		/// <summary>
		/// GetKey reads the same one-frame set as GetKeyDown, so a held key shows for one frame
		/// only, unlike Unity, where GetKey stays true while the key is down.
		/// </summary>
		public static bool GetKey(KeyCode key) { return _keys.Contains(key); }

		internal static void Set(Vector3 pos, bool down, bool held, bool up)
		{
			_mouse = pos;
			_down = down;
			_held = held;
			_up = up;
		}

		internal static void EndFrame()
		{
			_down = false;
			_up = false;
			_keys.Clear();
		}

		internal static void Reset()
		{
			_mouse = Vector3.zero;
			_held = false;
			EndFrame();
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;

		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }

		/// <summary>
		/// Always Portrait here, whereas Unity reports the device's actual orientation.
		/// </summary>
		public static ScreenOrientation orientation { get { return ScreenOrientation.Portrait; } }

		public static void SetResolution(int w, int h, bool fullscreen)
		{
			width = w;
			height = h;
		}
	}

	/// <summary>In memory; read from and written to the file the host names.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		static string _file;

		public static string File
		{
			get { return _file; }
			set
			{
				_file = value;
				if (value == null || !System.IO.File.Exists(value)) return;
				foreach (string line in System.IO.File.ReadAllLines(value))
				{
					string[] p = line.Split(new[] { '\t' }, 3);
					if (p.Length < 3) continue;
					string text = p[2].Replace("\\t", "\t").Replace("\\n", "\n").Replace("\\\\", "\\");
					if (p[0] == "i") _values[p[1]] = int.Parse(text);
					else if (p[0] == "f") _values[p[1]] = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
					else _values[p[1]] = text;
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return _values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value) { _values[key] = value; }

		public static float GetFloat(string key, float defaultValue = 0)
		{
			object v;
			return _values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static void SetFloat(string key, float value) { _values[key] = value; }

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return _values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetString(string key, string value) { _values[key] = value ?? ""; }

		public static bool HasKey(string key) { return _values.ContainsKey(key); }

		public static void DeleteKey(string key) { _values.Remove(key); }

		public static void DeleteAll() { _values.Clear(); }

		public static void Save()
		{
			if (_file == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in _values)
			{
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string text = kv.Value is float ? ((float)kv.Value).ToString(System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				sb.Append(kind).Append('\t').Append(kv.Key).Append('\t').Append(text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n")).Append('\n');
			}
			System.IO.File.WriteAllText(_file, sb.ToString());
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
		/// <summary>
		/// Warnings and errors print with the same prefix as Log, whereas Unity keeps the three
		/// severities apart. DrawLine draws nothing in this stub.
		/// </summary>
		public static void LogWarning(object message) { Console.WriteLine("log: " + message); }
		public static void LogError(object message) { Console.WriteLine("log: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Fixed to Android whatever machine runs this, unlike Unity, which reports the real
		/// platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>Ends the host's run.</summary>
		public static void Quit() { EngineHost.QuitRequested = true; }

		/// <summary>
		/// Only logs the address, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("open " + url); }
	}

	public static class Resources
	{
		/// <summary>Builds the registered prefab once and returns it.</summary>
		public static Object Load(string path, Type type)
		{
			GameObject go;
			if (!EngineHost._loaded.TryGetValue(path, out go) || !go)
			{
				Func<GameObject> builder;
				if (!EngineHost._resources.TryGetValue(path, out builder)) return null;
				go = EngineHost.Prefab(builder);
				EngineHost._loaded[path] = go;
			}
			if (type == null || type == typeof(GameObject) || type == typeof(Object)) return go;
			return go.GetComponent(type);
		}

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>There is no network here: every request ends with an error and no texture.</summary>
	public class WWW : CustomYieldInstruction
	{
		public readonly string url;

		public WWW(string url) { this.url = url; }

		public override bool keepWaiting { get { return false; } }
		public bool isDone { get { return true; } }
		public string error { get { return "no network"; } }
		public Texture2D texture { get { return null; } }
		public string text { get { return ""; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static string _active = "";
		static string _pending;
		static AsyncOperation _async;
		static string _asyncScene;

		public static void LoadScene(string name) { _pending = name; }

		public static AsyncOperation LoadSceneAsync(string name)
		{
			_async = new AsyncOperation();
			_asyncScene = name;
			return _async;
		}

		public static Scene GetActiveScene() { return new Scene { name = _active }; }

		internal static void ProcessPending()
		{
			if (_async != null)
			{
				// Progress is made up: it rises by 0.3 on each processed frame, clamped at 0.9, so
				// it reaches 0.9 after three frames. With activation allowed, one more frame marks
				// it activating and the next frame loads. Unity's progress follows real loading
				// work.
				if (_async._progress < 0.9f) _async._progress = Math.Min(0.9f, _async._progress + 0.3f);
				else if (_async._allow && !_async._activating)
				{
					// activation takes a frame, as the engine's does
					_async._activating = true;
				}
				else if (_async._allow && _pending == null)
				{
					AsyncOperation op = _async;
					_async = null;
					LoadNow(_asyncScene);
					op._progress = 1f;
					op._done = true;
					return;
				}
			}
			if (_pending != null)
			{
				string name = _pending;
				_pending = null;
				LoadNow(name);
			}
		}

		internal static void LoadNow(string name)
		{
			Action builder;
			if (!EngineHost._scenes.TryGetValue(name, out builder))
			{
				Engine.Error("Scene '" + name + "' couldn't be loaded");
				return;
			}
			if (_async != null && _asyncScene != name) _async = null;
			Engine.UnloadScene();
			_active = name;
			Engine.Build(builder);
		}

		internal static void Reset()
		{
			_active = "";
			_pending = null;
			_async = null;
		}
	}
}
