// Stand-in for the Unity engine's Transform and RectTransform: the hierarchy (parent, children,
// sibling order) and local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable {
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		[SerializeField] internal Vector3 _localPosition;
		[SerializeField] internal Quaternion _localRotation = Quaternion.identity;
		[SerializeField] internal Vector3 _localScale = Vector3.one;

		internal void CopyFrom(Transform t) {
			_parent = t._parent;
			_children.AddRange(t._children);
			_localPosition = t._localPosition;
			_localRotation = t._localRotation;
			_localScale = t._localScale;
			if (_parent != null) _parent._children[_parent._children.IndexOf(t)] = this;
		}

		public Transform parent { get => _parent; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount => _children.Count;
		public Transform GetChild(int index) => _children[index];
		public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t._parent) if (t == p) return true; return false; }

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays) {
			if (p == _parent) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (_parent != null) _parent._children.Remove(this);
			else SceneRegistry.roots.Remove(gameObject);
			_parent = p;
			if (p != null) p._children.Add(this);
			else if (gameObject._registered) SceneRegistry.roots.Add(gameObject);
			if (p != null && !gameObject._registered && p.gameObject._registered) gameObject.Register();
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool nowActive = gameObject.activeInHierarchy;
			if (!wasActive && nowActive) gameObject.Activate();
			else if (wasActive && !nowActive) gameObject.Deactivate();
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public int GetSiblingIndex() => _parent != null ? _parent._children.IndexOf(this) : SceneRegistry.roots.IndexOf(gameObject);
		public void SetSiblingIndex(int index) {
			List<Transform> list = _parent?._children;
			// A root object keeps its place here and only children are reordered, while Unity also
			// reorders the scene's root objects.
			if (list == null) return;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public void DetachChildren() { foreach (Transform c in _children.ToArray()) c.SetParent(null); }

		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				Transform next = null;
				foreach (Transform c in t._children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);

		public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
		public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }
		public Vector3 localScale { get => _localScale; set => _localScale = value; }
		public Vector3 localEulerAngles { get => _localRotation.eulerAngles; set => _localRotation = Quaternion.Euler(value); }

		Vector3 LocalToParent(Vector3 p) => _localPosition + _localRotation * Vector3.Scale(_localScale, p);
		public Vector3 TransformPoint(Vector3 p) => _parent == null ? LocalToParent(p) : _parent.TransformPoint(LocalToParent(p));
		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
		public Vector3 InverseTransformPoint(Vector3 world) {
			Vector3 p = _parent == null ? world : _parent.InverseTransformPoint(world);
			p = Quaternion.Inverse(_localRotation) * (p - _localPosition);
			return new Vector3(Div(p.x, _localScale.x), Div(p.y, _localScale.y), Div(p.z, _localScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
		public Vector3 TransformVector(Vector3 v) => TransformPoint(v) - TransformPoint(Vector3.zero);

		public Vector3 position {
			get => _parent == null ? _localPosition : _parent.TransformPoint(_localPosition);
			set => _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Quaternion rotation {
			get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
			set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);
		public Vector3 right { get => rotation * Vector3.right; set => rotation = FromTo(Vector3.right, value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = FromTo(Vector3.up, value); }
		public Vector3 forward => rotation * Vector3.forward;

		/// <summary>
		/// This turns only about the z axis, by the angle between the x and y parts of the two
		/// vectors, so the right and up setters ignore any z part. Unity's setters use a full 3D
		/// from-to rotation.
		/// </summary>
		static Quaternion FromTo(Vector3 from, Vector3 to) {
			float angle = Mathf.Atan2(to.y, to.x) - Mathf.Atan2(from.y, from.x);
			return Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);
		}

		public void Translate(Vector3 v) => Translate(v, Space.Self);
		public void Translate(Vector3 v, Space relativeTo) => position += relativeTo == Space.Self ? TransformDirection(v) : v;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
		public void Rotate(Vector3 euler, Space relativeTo) {
			Quaternion q = Quaternion.Euler(euler);
			if (relativeTo == Space.Self) _localRotation = _localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void Rotate(Vector3 axis, float angle) => _localRotation = _localRotation * Quaternion.AngleAxis(angle, axis);
		public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }
	}

	/// <summary>UI layout: the anchored position is the local position; the rect follows size and pivot.</summary>
	public sealed class RectTransform : Transform {
		[SerializeField] internal Vector2 _anchorMin = new Vector2(0.5f, 0.5f), _anchorMax = new Vector2(0.5f, 0.5f), _sizeDelta = new Vector2(100, 100), _pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMin { get => _anchorMin; set => _anchorMin = value; }
		public Vector2 anchorMax { get => _anchorMax; set => _anchorMax = value; }
		public Vector2 sizeDelta { get => _sizeDelta; set => _sizeDelta = value; }
		public Vector2 pivot { get => _pivot; set => _pivot = value; }
		public Vector2 anchoredPosition { get => new Vector2(_localPosition.x, _localPosition.y); set => _localPosition = new Vector3(value.x, value.y, _localPosition.z); }
		public Vector3 anchoredPosition3D { get => _localPosition; set => _localPosition = value; }
		public Rect rect {
			get {
				Rect pr = _parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);
				float w = pr.width * (_anchorMax.x - _anchorMin.x) + _sizeDelta.x;
				float h = pr.height * (_anchorMax.y - _anchorMin.y) + _sizeDelta.y;
				return new Rect(-_pivot.x * w, -_pivot.y * h, w, h);
			}
		}
		public Vector2 offsetMin { get => anchoredPosition - Vector2.Scale(_sizeDelta, _pivot); set { Vector2 max = offsetMax; _sizeDelta = max - value; anchoredPosition = value + Vector2.Scale(_sizeDelta, _pivot); } }
		public Vector2 offsetMax { get => anchoredPosition + Vector2.Scale(_sizeDelta, Vector2.one - _pivot); set { Vector2 min = offsetMin; _sizeDelta = value - min; anchoredPosition = min + Vector2.Scale(_sizeDelta, _pivot); } }
		/// <summary>
		/// The size goes straight into sizeDelta, which matches Unity only when the anchors on that
		/// axis coincide. Unity subtracts the parent's size times the anchor spread.
		/// </summary>
		public void SetSizeWithCurrentAnchors(Axis axis, float size) { if (axis == Axis.Horizontal) _sizeDelta.x = size; else _sizeDelta.y = size; }
		public enum Axis { Horizontal = 0, Vertical = 1 }
	}
}
