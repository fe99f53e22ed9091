// Replaces the DOTween tween library: members the game calls only, written from those calls.
// Tweens run every frame from a hidden object kept across scenes, on scaled time (unscaled after
// SetUpdate(true)); each captures its start value when it starts.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Unset, Linear, InQuad, OutQuad, InCubic, OutCubic, InExpo, OutExpo, OutBack, OutElastic }

	public enum LoopType { Restart, Yoyo }

	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	public abstract class Tween
	{
		internal object _target;
		internal float _duration;
		internal Ease _ease = Ease.OutQuad;
		internal int _loops = 1;
		internal LoopType _loopType = LoopType.Restart;
		internal float _elapsed;
		internal bool _started;
		internal bool _killed;
		internal bool _sequenced;
		internal bool _unscaled;
		internal TweenCallback _onComplete;

		internal abstract void Begin();

		internal abstract void Apply(float t);

		public bool IsActive() { return !_killed; }

		public void Kill(bool complete = false)
		{
			if (_killed) return;
			if (complete)
			{
				if (!_started) Begin();
				Apply(Evaluate(_ease, 1f));
				_onComplete?.Invoke();
			}
			_killed = true;
		}

		bool TargetGone()
		{
			UnityEngine.Object o = _target as UnityEngine.Object;
			return (object)o != null && !o;
		}

		/// <summary>Moves the tween to the given time since it began; true once every loop is done.</summary>
		internal bool Goto(float elapsed)
		{
			if (_killed) return true;
			if (TargetGone())
			{
				_killed = true;
				return true;
			}
			if (!_started)
			{
				_started = true;
				Begin();
			}
			_elapsed = elapsed;
			bool done = _loops >= 0 && _elapsed >= _duration * _loops;
			float t;
			int loop;
			if (_duration <= 0)
			{
				t = 1;
				loop = Math.Max(0, _loops - 1);
				done = _loops >= 0;
			}
			else if (done)
			{
				t = 1;
				loop = _loops - 1;
			}
			else
			{
				loop = (int)(_elapsed / _duration);
				t = (_elapsed - loop * _duration) / _duration;
			}
			if (_loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
			Apply(Evaluate(_ease, t));
			if (done)
			{
				_killed = true;
				_onComplete?.Invoke();
			}
			return done;
		}

		internal void Step(float dt) { Goto(_elapsed + dt); }

		internal float FullDuration { get { return _loops < 0 ? float.MaxValue : _duration * _loops; } }

		/// <summary>The easing curves.</summary>
		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear:
					return t;
				case Ease.InQuad:
					return t * t;
				case Ease.Unset:
				case Ease.OutQuad:
					return -t * (t - 2);
				case Ease.InCubic:
					return t * t * t;
				case Ease.OutCubic:
					t -= 1;
					return t * t * t + 1;
				case Ease.InExpo:
					return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
				case Ease.OutExpo:
					return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
				case Ease.OutBack:
					{
						const float s = 1.70158f;
						t -= 1;
						return t * t * ((s + 1) * t + s) + 1;
					}
				case Ease.OutElastic:
					{
						if (t <= 0) return 0;
						if (t >= 1) return 1;
						const float p = 0.3f;
						const float s = p / 4;
						return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - s) * (2 * Math.PI) / p) + 1);
					}
			}
			return t;
		}
	}

	public class Tweener : Tween
	{
		readonly Func<object> _getter;
		readonly Action<object> _setter;
		readonly Func<object, float, object> _lerp;
		object _start;

		internal Tweener(object target, float duration, Func<object> getter, Action<object> setter, Func<object, float, object> lerp)
		{
			_target = target;
			_duration = duration;
			_getter = getter;
			_setter = setter;
			_lerp = lerp;
			DOTween.Add(this);
		}

		internal override void Begin() { _start = _getter(); }

		internal override void Apply(float t) { _setter(_lerp(_start, t)); }
	}

	public sealed class Sequence : Tween
	{
		readonly List<Tween> _children = new List<Tween>();
		readonly List<float> _starts = new List<float>();
		float _lastStart;

		internal Sequence()
		{
			_ease = Ease.Linear;
			DOTween.Add(this);
		}

		public Sequence Append(Tween t)
		{
			_lastStart = _duration;
			return Insert(_lastStart, t);
		}

		public Sequence Join(Tween t) { return Insert(_lastStart, t); }

		Sequence Insert(float at, Tween t)
		{
			t._sequenced = true;
			_children.Add(t);
			_starts.Add(at);
			_duration = Math.Max(_duration, at + t.FullDuration);
			return this;
		}

		internal override void Begin() { }

		/// <summary>Children are played by the sequence, each from its own start.</summary>
		internal override void Apply(float t)
		{
			float time = t * _duration;
			for (int i = 0; i < _children.Count; i++)
			{
				Tween c = _children[i];
				// A child that has finished is killed and skipped from then on, so a looping or
				// yoyo sequence does not play it again, unlike DOTween, which replays its children
				// on each loop.
				if (c._killed || time < _starts[i]) continue;
				c.Goto(time - _starts[i]);
			}
		}
	}

	/// <summary>The hidden object that runs the tweens every frame.</summary>
	public class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Update(); }

		void OnDestroy() { DOTween.KillAll(); }
	}

	public static class DOTween
	{
		static readonly List<Tween> _tweens = new List<Tween>();
		static DOTweenComponent _driver;

		internal static void Add(Tween t)
		{
			if (!_driver)
			{
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				_driver = go.AddComponent<DOTweenComponent>();
			}
			_tweens.Add(t);
		}

		internal static void Update()
		{
			foreach (Tween t in _tweens.ToArray())
			{
				if (t._killed || t._sequenced) continue;
				t.Step(t._unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
			}
			_tweens.RemoveAll(t => t._killed || t._sequenced);
		}

		public static Sequence Sequence() { return new Sequence(); }

		public static int Kill(object target, bool complete = false)
		{
			int n = 0;
			foreach (Tween t in _tweens.ToArray())
			{
				if (!t._killed && Equals(t._target, target))
				{
					t.Kill(complete);
					n++;
				}
			}
			return n;
		}

		public static void KillAll()
		{
			foreach (Tween t in _tweens) t._killed = true;
			_tweens.Clear();
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t._ease = ease;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t._loops = loops == 0 ? 1 : loops;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t._loopType = loopType;
			return t.SetLoops(loops);
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t._onComplete = action;
			return t;
		}

		/// <summary>Finished tweens are always dropped here.</summary>
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
		{
			// autoKillOnCompletion is ignored, so a finished tween is always killed and dropped,
			// where DOTween keeps a tween made with SetAutoKill(false) alive so it can be
			// restarted or rewound.
			return t;
		}

		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			t._unscaled = isIndependentUpdate;
			return t;
		}
	}
}
