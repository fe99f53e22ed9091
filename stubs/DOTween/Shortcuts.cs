// Replaces the DOTween tween library: members the game calls only, written from those calls.
// The shortcut methods on transforms and UI parts.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Tweener Vector(Object target, float duration, System.Func<Vector3> get, System.Action<Vector3> set, Vector3 end)
		{
			return new Tweener(target, duration, () => get(), v => set((Vector3)v), (s, t) => Vector3.LerpUnclamped((Vector3)s, end, t));
		}

		/// <summary>
		/// snapping is ignored here and in the other moves, where DOTween rounds the values to
		/// whole numbers when it is true.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Vector(target, duration, () => target.position, v => target.position = v, endValue);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, duration, () => target.position.y, v =>
			{
				Vector3 p = target.position;
				p.y = (float)v;
				target.position = p;
			}, (s, t) => (float)s + (endValue - (float)s) * t);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Vector(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		static Tweener Rotation(Transform target, float duration, System.Func<Quaternion> get, System.Action<Quaternion> set, Vector3 end)
		{
			Quaternion to = Quaternion.Euler(end);
			return new Tweener(target, duration, () => get(), v => set((Quaternion)v), (s, t) => Quaternion.Slerp((Quaternion)s, to, t));
		}

		/// <summary>
		/// The mode is ignored here and in DOLocalRotate: Slerp always turns the short way, unlike
		/// DOTween's FastBeyond360 and axis-add modes.
		/// </summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotation(target, duration, () => target.rotation, v => target.rotation = v, endValue);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotation(target, duration, () => target.localRotation, v => target.localRotation = v, endValue);
		}

		/// <summary>Adds its change each frame, so it blends with other moves.</summary>
		public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
		{
			Vector3 applied = Vector3.zero;
			return new Tweener(target, duration, () => null, v =>
			{
				Vector3 now = (Vector3)v;
				target.localPosition = target.localPosition + (now - applied);
				applied = now;
			}, (s, t) => byValue * t);
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return new Tweener(target, duration, () => target.color.a, v =>
			{
				Color c = target.color;
				c.a = (float)v;
				target.color = c;
			}, (s, t) => (float)s + (endValue - (float)s) * t);
		}

		/// <summary>Reveals the text over the duration.</summary>
		public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true)
		{
			// richTextEnabled is ignored, so rich-text tags are revealed character by character,
			// unlike DOTween, which keeps them whole when it is true.
			return new Tweener(target, duration, () => null, v => target.text = (string)v,
				(s, t) => endValue.Substring(0, Mathf.Clamp((int)System.Math.Round(endValue.Length * t), 0, endValue.Length)));
		}
	}
}
