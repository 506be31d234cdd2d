// Stand-in for the Unity engine (UnityEngine): Transform, a 2D hierarchy of positions, z rotations and scales.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's Transform in 2D, where only the z angle turns positions; Space has no World
	/// member, unlike Unity's.
	/// </summary>
	public enum Space { Self }

	// World position = parent position + parent z rotation of (parent scale * local position); angles add up.
	public class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		internal Vector3 _localPosition, _localEuler, _localScale = new Vector3(1, 1, 1);

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		/// <summary>
		/// Setter only: unlike Unity, there is no localRotation getter, and rotation below has none
		/// either.
		/// </summary>
		public Quaternion localRotation { set { _localEuler = value._euler; } }

		internal Vector3 lossyScale
		{
			get
			{
				if (_parent is null)
					return _localScale;
				var s = _parent.lossyScale;
				return new Vector3(s.x * _localScale.x, s.y * _localScale.y, s.z * _localScale.z);
			}
		}

		internal Vector3 worldEuler { get { return _parent is null ? _localEuler : _parent.worldEuler + _localEuler; } }

		static Vector3 rotateZ(Vector3 v, float degrees)
		{
			double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}

		public Vector3 position
		{
			get
			{
				if (_parent is null)
					return _localPosition;
				var s = _parent.lossyScale;
				var scaled = new Vector3(s.x * _localPosition.x, s.y * _localPosition.y, s.z * _localPosition.z);
				return _parent.position + rotateZ(scaled, _parent.worldEuler.z);
			}
			set
			{
				if (_parent is null)
				{
					_localPosition = value;
					return;
				}
				var s = _parent.lossyScale;
				var v = rotateZ(value - _parent.position, -_parent.worldEuler.z);
				_localPosition = new Vector3(div(v.x, s.x), div(v.y, s.y), div(v.z, s.z));
			}
		}

		static float div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Quaternion rotation
		{
			set { _localEuler = _parent is null ? value._euler : value._euler - _parent.worldEuler; }
		}

		public Vector3 eulerAngles
		{
			get
			{
				var e = worldEuler;
				return new Vector3(angle(e.x), angle(e.y), angle(e.z));
			}
			set { rotation = Quaternion.Euler(value); }
		}

		static float angle(float a) { a %= 360f; return a < 0f ? a + 360f : a; }

		// Like Unity's `parent =`: the object keeps its world position, rotation and scale.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (ReferenceEquals(value, _parent))
					return;
				var p = position;
				var e = worldEuler;
				var s = lossyScale;
				if (!(_parent is null))
					_parent._children.RemoveAll(c => ReferenceEquals(c, this));
				_parent = value;
				if (!(value is null))
					value._children.Add(this);
				position = p;
				rotation = Quaternion.Euler(e);
				var ps = value is null ? new Vector3(1, 1, 1) : value.lossyScale;
				_localScale = new Vector3(div(s.x, ps.x), div(s.y, ps.y), div(s.z, ps.z));
				Host.syncTree(_gameObject);
			}
		}

		public Transform root { get { return _parent is null ? this : _parent.root; } }
		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int index) { return _children[index]; }

		public int GetSiblingIndex()
		{
			var siblings = _parent is null ? Host._objects.FindAll(o => o._transform._parent is null).ConvertAll(o => o._transform) : _parent._children;
			return siblings.FindIndex(t => ReferenceEquals(t, this));
		}

		// A direct child by name, or a path of names ("Panel1/Item1").
		public Transform FindChild(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				t = t._children.Find(c => c._gameObject._name == part);
				if (t is null)
					return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position = position + rotateZ(translation, worldEuler.z);
		}

		public void Translate(float x, float y, float z, Space relativeTo = Space.Self) { Translate(new Vector3(x, y, z), relativeTo); }

		public void Rotate(Vector3 eulers) { _localEuler = _localEuler + eulers; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		/// <summary>
		/// Adds axis times angle to the local Euler angles, whereas Unity turns the object about
		/// the given axis.
		/// </summary>
		public void Rotate(Vector3 axis, float angle) { Rotate(axis * angle); }
	}
}
