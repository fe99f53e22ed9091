// Stand-in for the Unity engine: members the game calls only. Written from the game's calls,
// not from the engine's source. Camera, animator, audio, particles, renderers and assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Live<Camera>())
				{
					if (c._enabled && c.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		Vector3 ViewDirection(Vector3 screen)
		{
			float aspect = (float)Screen.width / Screen.height;
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float nx = screen.x / Screen.width * 2f - 1f;
			float ny = screen.y / Screen.height * 2f - 1f;
			return new Vector3(nx * tan * aspect, ny * tan, 1f);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			return new Ray(transform.position, transform.rotation * ViewDirection(screen));
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			return transform.position + transform.rotation * (ViewDirection(screen) * screen.z);
		}
	}

	public class RuntimeAnimatorController : Object { }

	public struct AnimatorStateInfo
	{
		internal string _name;
		public bool IsName(string name) { return _name == name; }
	}

	/// <summary>Keeps bools; with no controller it plays nothing.</summary>
	public class Animator : Behaviour
	{
		Dictionary<int, bool> _bools = new Dictionary<int, bool>();
		public RuntimeAnimatorController runtimeAnimatorController;

		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return h;
			}
		}

		public void SetBool(int id, bool value) { _bools[id] = value; }
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }

		public bool GetBool(int id)
		{
			bool v;
			return _bools.TryGetValue(id, out v) && v;
		}

		public bool GetBool(string name) { return GetBool(StringToHash(name)); }

		/// <summary>
		/// SetTrigger and Play have empty bodies in this stub, so they change no state, unlike
		/// Unity, where they set the trigger or start the named state.
		/// </summary>
		public void SetTrigger(string name) { }

		public void Play(string name) { }

		/// <summary>
		/// Always false in this stub, unlike Unity, which reports whether the layer is
		/// mid-transition.
		/// </summary>
		public bool IsInTransition(int layer) { return false; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			// The state name comes only from the "Open" bool, where Unity reports the state the
			// controller is actually in.
			return new AnimatorStateInfo { _name = GetBool(StringToHash("Open")) ? "Open" : "Closed" };
		}
	}

	public class AudioClip : Object { }

	/// <summary>Records what it plays.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool playOnAwake;
		bool _playing;
		public List<AudioClip> played = new List<AudioClip>();

		public bool isPlaying { get { return _playing; } }

		public void Play()
		{
			_playing = clip != null;
			if (clip != null) played.Add(clip);
		}

		public void Stop() { _playing = false; }

		public void Pause() { _playing = false; }

		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }

		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			if (c != null) played.Add(c);
		}
	}

	public class ParticleSystem : Component
	{
		bool _playing;
		Color _startColor = Color.white;

		public struct MainModule
		{
			readonly ParticleSystem _system;

			internal MainModule(ParticleSystem system) { _system = system; }

			public Color startColor
			{
				get { return _system._startColor; }
				set { _system._startColor = value; }
			}
		}

		public MainModule main { get { return new MainModule(this); } }
		public bool isPlaying { get { return _playing; } }

		public void Play() { _playing = true; }
		public void Stop() { _playing = false; }
	}

	public class Material : Object { }

	public class Renderer : Component
	{
		public Material material;
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The rect and pivot are ignored here, whereas Unity uses them to cut and place the
			// sprite in the texture.
			return new Sprite { texture = texture };
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

		public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
		{
			return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
		}

		/// <summary>Straight lines between the keys; no keys gives 0.</summary>
		public float Evaluate(float t)
		{
			if (keys == null || keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (t <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					// Keys are joined by straight lines, unlike Unity, which interpolates with
					// each key's tangents.
					return a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
