// Stand-in for the Unity engine's math types and transforms: only what the scripts use, with the
// rotation math handed on to System.Numerics.
using System.Collections;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);

		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
		public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
		public static Vector3 operator -(Vector3 a) => -(N.Vector3)a;
		public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
		/// <summary>
		/// Equality is exact here, while Unity's Vector3 == also counts nearly equal vectors as
		/// equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => (N.Vector3)a == (N.Vector3)b;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

		public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
		public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		public static Quaternion identity => N.Quaternion.Identity;

		/// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
		public static Quaternion Euler(float x, float y, float z) =>
			N.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg);

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => N.Quaternion.Slerp(a, b, System.Math.Clamp(t, 0, 1));
		public static Quaternion operator *(Quaternion a, Quaternion b) => (N.Quaternion)a * (N.Quaternion)b;
		public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q);
		const float Deg = System.MathF.PI / 180;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 min => new Vector2(x, y);
		public Vector2 max => new Vector2(x + width, y + height);
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color blue => new Color { b = 1, a = 1 };
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Vector3 lossyScale => parent == null ? localScale : N.Vector3.Multiply(parent.lossyScale, localScale);
		internal Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : N.Quaternion.Inverse(parent.rotation) * (N.Quaternion)value;
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * (Vector3)N.Vector3.Multiply(parent.lossyScale, localPosition);
			set => localPosition = parent == null ? value : N.Vector3.Transform(value - parent.position, N.Quaternion.Inverse(parent.rotation)) / parent.lossyScale;
		}

		public Vector3 up => rotation * Vector3.up;
		public int childCount => children.Count;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public int GetSiblingIndex() => parent == null ? 0 : parent.children.IndexOf(this);
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		/// <summary>Moves under p, keeping the world position and rotation.</summary>
		public void SetParent(Transform p)
		{
			// Only the world position and rotation are kept here, while Unity's SetParent also
			// changes localScale to keep the world scale.
			Vector3 pos = position;
			Quaternion rot = rotation;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = pos;
			rotation = rot;
		}

		/// <summary>Takes old's place, as a RectTransform added to an object does.</summary>
		internal void Replace(Transform old)
		{
			(localPosition, localRotation, localScale, parent) = (old.localPosition, old.localRotation, old.localScale, old.parent);
			if (parent != null)
				parent.children[old.GetSiblingIndex()] = this;
			foreach (Transform c in old)
			{
				c.parent = this;
				children.Add(c);
			}
		}
	}

	public class RectTransform : Transform
	{
		public Rect rect;
	}

	public static class RectTransformUtility
	{
		/// <summary>Whether the point lies in the rect placed at the transform's position.</summary>
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
		{
			// Only the transform's position offsets the rect here; its rotation and scale are
			// ignored, unlike Unity, which tests the point against the rect as the transform
			// places it.
			float x = screenPoint.x - rect.position.x, y = screenPoint.y - rect.position.y;
			return x >= rect.rect.min.x && x <= rect.rect.max.x && y >= rect.rect.min.y && y <= rect.rect.max.y;
		}
	}
}
