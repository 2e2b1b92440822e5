// Stand-in for the Unity engine's built-in components and physics: they keep what they were asked,
// and Physics.Raycast finds the nearest box collider along a ray.
using System;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type type) => this.type = type;
	}

	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class Sprite : Object { }
	public class MeshRenderer : Component { }

	public class Animator : Behaviour
	{
		public string trigger;
		/// <summary>
		/// SetTrigger here only records the name, while Unity's Animator feeds it to its state
		/// machine.
		/// </summary>
		public void SetTrigger(string name) => trigger = name;
	}

	public class Animation : Behaviour
	{
		public string played;
		public void Play(string animation) => played = animation;
	}

	public class AudioSource : Behaviour
	{
		public int plays;
		/// <summary>
		/// Play only counts calls here, while Unity plays the clip.
		/// </summary>
		public void Play() => plays++;
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public Vector3 force;
		/// <summary>
		/// AddForce only sums into force here, while Unity applies it in its physics simulation.
		/// </summary>
		public void AddForce(Vector3 f) => force += f;
	}

	/// <summary>A box: a BoxCollider's center and size, any other collider a unit box, in its transform.</summary>
	public class Collider : Component
	{
		public bool enabled = true;

		/// <summary>The distance along the unit direction at which the ray enters the box, or null.</summary>
		internal float? Hit(Vector3 origin, Vector3 direction)
		{
			var box = this as BoxCollider;
			// Colliders other than BoxCollider are treated as a unit box here, unlike Unity, which
			// uses their own shapes.
			N.Vector3 size = box?.size ?? Vector3.one;
			N.Quaternion inverse = N.Quaternion.Inverse(transform.rotation);
			N.Vector3 o = N.Vector3.Transform(origin - transform.position, inverse) / transform.lossyScale - (N.Vector3)(box?.center ?? Vector3.zero);
			N.Vector3 d = N.Vector3.Transform(direction, inverse) / transform.lossyScale;
			float near = float.MinValue, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float a = (-size[i] / 2 - o[i]) / d[i], b = (size[i] / 2 - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far && near >= 0 ? near : null;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public class CapsuleCollider : Collider { }
	public class MeshCollider : Collider { }

	public class Collision
	{
		public Transform transform { get; }
		public Collision(Transform transform) => this.transform = transform;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float nearest = maxDistance;
			Vector3 unit = N.Vector3.Normalize(direction);
			foreach (Collider c in Engine.Active().SelectMany(g => g.components.OfType<Collider>()))
				if (c.enabled && c.Hit(origin, unit) is float t && t <= nearest)
				{
					nearest = t;
					hitInfo.transform = c.transform;
				}
			return hitInfo.transform != null;
		}
	}
}
