/*
 * Immutable circle value holding a center and a radius, with the squared radius worked out once in
 * the constructor and exposed read-only.
 */
using UnityEngine;

namespace TorreNor
{
	public struct Circle
	{
		private Vector2 _center;
		private float _radius;
		private float _sqrRadius;

		public Circle(Vector2 center, float radius)
		{
			_center = center;
			_radius = radius;
			_sqrRadius = radius * radius;
		}

		public Vector2 center
		{
			get
			{
				return _center;
			}
		}

		public float radius
		{
			get
			{
				return _radius;
			}
		}

		public float sqrRadius
		{
			get
			{
				return _sqrRadius;
			}
		}
	}
}
