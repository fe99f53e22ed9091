// Stand-in for the Unity engine: members the game calls only. Written from the game's calls,
// not from the engine's source. Parent/child transform math; every transform is a RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		internal Vector3 _localPosition;
		internal Quaternion _localRotation = Quaternion.identity;
		internal Vector3 _localScale = Vector3.one;

		public override Transform transform { get { return this; } }

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t._parent != null) t = t._parent;
				return t;
			}
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool was = gameObject.Live;
			if (_parent != null) _parent._children.Remove(this);
			_parent = p;
			if (p != null)
			{
				p._children.Add(this);
				if (p.gameObject._asset) Engine.MarkAsset(gameObject);
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool now = gameObject.Live;
			if (!was && now) Engine.Activate(gameObject);
			else if (was && !now) Engine.Deactivate(gameObject);
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public int childCount { get { return _children.Count; } }

		public Transform GetChild(int index) { return _children[index]; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t._children)
				{
					if (!c._destroyed && c.name == part)
					{
						found = c;
						break;
					}
				}
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public int GetSiblingIndex()
		{
			if (_parent != null) return _parent._children.IndexOf(this);
			return Engine.Roots().IndexOf(gameObject);
		}

		public void SetAsLastSibling()
		{
			// A root object keeps its place in this stub, unlike Unity, which reorders root
			// objects in the scene.
			if (_parent == null) return;
			_parent._children.Remove(this);
			_parent._children.Add(this);
		}

		public void SetAsFirstSibling()
		{
			if (_parent == null) return;
			_parent._children.Remove(this);
			_parent._children.Insert(0, this);
		}

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return _localRotation.eulerAngles; }
			set { _localRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return _parent != null ? _parent.TransformPoint(_localPosition) : _localPosition; }
			set { _localPosition = _parent != null ? _parent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return _parent != null ? _parent.rotation * _localRotation : _localRotation; }
			set { _localRotation = _parent != null ? Quaternion.Inverse(_parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return _parent != null ? Vector3.Scale(_parent.lossyScale, _localScale) : _localScale; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = _localRotation * Vector3.Scale(p, _localScale) + _localPosition;
			return _parent != null ? _parent.TransformPoint(v) : v;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (_parent != null) p = _parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(_localRotation) * (p - _localPosition);
			return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

		/// <summary>
		/// The move is in world space, unlike Unity's Translate, which by default moves along the
		/// transform's own axes.
		/// </summary>
		public void Translate(Vector3 d) { position = position + d; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 anchoredPosition;

		/// <summary>
		/// The rect is centred on the object and sized by sizeDelta alone, where Unity derives it
		/// from anchors and pivot.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}
}
