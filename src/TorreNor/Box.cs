using System;
using UnityEngine;

namespace TorreNor {
	/// <summary>
	/// Axis-aligned rectangle given by its lower-left (min) and upper-right (max) corners. The
	/// corners may be passed in any order; each axis is sorted.
	/// </summary>
	public struct Box {
		private Vector2 _min;
		private Vector2 _max;

		public Box(Vector2 min, Vector2 max) {
			_min = new Vector2(Math.Min(min.x, max.x), Math.Min(min.y, max.y));
			_max = new Vector2(Math.Max(min.x, max.x), Math.Max(min.y, max.y));
		}

		public Vector2 min {
			get {
				return _min;
			}
		}

		public Vector2 max {
			get {
				return _max;
			}
		}

		public Vector2 topLeft {
			get {
				return new Vector2(_min.x, _max.y);
			}
		}

		public Vector2 topRight {
			get {
				return _max;
			}
		}

		public Vector2 bottomLeft {
			get {
				return _min;
			}
		}

		public Vector2 bottomRight {
			get {
				return new Vector2(_max.x, _min.y);
			}
		}
	}
}
