// Stands in for Unity's 2D physics components: colliders, Rigidbody2D, HingeJoint2D and the hit and collision records.
using System;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset = Vector2.zero;

		public Rigidbody2D attachedRigidbody { get { return gameObject == null ? null : GetComponentInParent<Rigidbody2D>(); } }

		// computed from the transform on every read, so a moved transform moves the bounds at once
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(offset), Vector3.zero); }
		}

		/// <summary>
		/// In this stub, a collider of a type that does not override this holds no point, gives -1
		/// from RayEntry and has bounds that are a single point at its offset, so queries never hit
		/// it. In Unity each collider answers these from its own shape.
		/// </summary>
		public virtual bool OverlapPoint(Vector2 point)
		{
			return false;
		}

		// distance along the ray origin + direction * t at which it enters the collider, or -1
		internal virtual float RayEntry(Vector2 origin, Vector2 direction, float distance)
		{
			return -1f;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		public override Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector2 half = size * 0.5f;
				Vector3 a = t.TransformPoint(new Vector2(offset.x - half.x, offset.y - half.y));
				Vector3 b = t.TransformPoint(new Vector2(offset.x + half.x, offset.y - half.y));
				Vector3 c = t.TransformPoint(new Vector2(offset.x - half.x, offset.y + half.y));
				Vector3 d = t.TransformPoint(new Vector2(offset.x + half.x, offset.y + half.y));
				Vector2 min = new Vector2(Mathf.Min(Mathf.Min(a.x, b.x), Mathf.Min(c.x, d.x)), Mathf.Min(Mathf.Min(a.y, b.y), Mathf.Min(c.y, d.y)));
				Vector2 max = new Vector2(Mathf.Max(Mathf.Max(a.x, b.x), Mathf.Max(c.x, d.x)), Mathf.Max(Mathf.Max(a.y, b.y), Mathf.Max(c.y, d.y)));
				return new Bounds(new Vector3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, t.position.z), max - min);
			}
		}

		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 p = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
			return Math.Abs(p.x - offset.x) <= Math.Abs(size.x) * 0.5f && Math.Abs(p.y - offset.y) <= Math.Abs(size.y) * 0.5f;
		}

		// slab test in the box's own space, where the box is axis aligned
		internal override float RayEntry(Vector2 origin, Vector2 direction, float distance)
		{
			Transform t = transform;
			float z = t.position.z;
			Vector2 o = t.InverseTransformPoint(new Vector3(origin.x, origin.y, z));
			Vector2 d = (Vector2)t.InverseTransformPoint(new Vector3(origin.x + direction.x, origin.y + direction.y, z)) - o;
			Vector2 lo = offset - new Vector2(Math.Abs(size.x), Math.Abs(size.y)) * 0.5f;
			Vector2 hi = offset + new Vector2(Math.Abs(size.x), Math.Abs(size.y)) * 0.5f;
			float enter = 0f, exit = distance;
			for (int axis = 0; axis < 2; axis++)
			{
				float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
				float la = axis == 0 ? lo.x : lo.y, ha = axis == 0 ? hi.x : hi.y;
				if (Math.Abs(da) < 1e-9f)
				{
					if (oa < la || oa > ha)
						return -1f;
					continue;
				}
				float t1 = (la - oa) / da, t2 = (ha - oa) / da;
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
				if (enter > exit)
					return -1f;
			}
			return enter;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float worldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return Math.Abs(radius) * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			}
		}

		public override Bounds bounds
		{
			get
			{
				float r = worldRadius;
				return new Bounds(transform.TransformPoint(offset), new Vector3(r * 2f, r * 2f, 0f));
			}
		}

		public override bool OverlapPoint(Vector2 point)
		{
			float r = worldRadius;
			return (point - (Vector2)transform.TransformPoint(offset)).sqrMagnitude <= r * r;
		}

		internal override float RayEntry(Vector2 origin, Vector2 direction, float distance)
		{
			Vector2 c = transform.TransformPoint(offset);
			float r = worldRadius;
			Vector2 m = origin - c;
			float a = Vector2.Dot(direction, direction);
			float b = Vector2.Dot(m, direction);
			float cc = Vector2.Dot(m, m) - r * r;
			if (cc <= 0f)
				return 0f;
			if (a < 1e-12f)
				return -1f;
			float disc = b * b - a * cc;
			if (disc < 0f)
				return -1f;
			float t = (-b - (float)Math.Sqrt(disc)) / a;
			return t < 0f || t > distance ? -1f : t;
		}
	}

	public class Rigidbody2D : Component
	{
		public float angularVelocity;
		public float gravityScale = 1f;
		public bool freezeRotation;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;

		internal Vector2 linearVelocity;
		internal Vector2 force;
		internal float torque;
		internal bool sleeping;
		bool kinematic;

		// setting a velocity wakes the body
		public Vector2 velocity
		{
			get { return linearVelocity; }
			set
			{
				linearVelocity = value;
				if (value != Vector2.zero)
					sleeping = false;
			}
		}

		// a body taken out of physics control stops where it is
		public bool isKinematic
		{
			get { return kinematic; }
			set
			{
				if (value && !kinematic)
				{
					linearVelocity = Vector2.zero;
					angularVelocity = 0f;
				}
				kinematic = value;
			}
		}

		// the Unity 5 name of freezeRotation
		public bool fixedAngle { get { return freezeRotation; } set { freezeRotation = value; } }

		public void AddForce(Vector2 force)
		{
			this.force += force;
			sleeping = false;
		}

		public void AddTorque(float torque)
		{
			this.torque += torque;
			sleeping = false;
		}

		public void Sleep()
		{
			sleeping = true;
			linearVelocity = Vector2.zero;
			angularVelocity = 0f;
		}

		public void WakeUp()
		{
			sleeping = false;
		}

		public bool IsSleeping()
		{
			return sleeping;
		}
	}

	// a 3D collider: only switched on and off here, there is no 3D physics
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public struct JointAngleLimits2D
	{
		public float min;
		public float max;
	}

	// a plain component: the joint is not simulated
	public class HingeJoint2D : Behaviour
	{
		public Vector2 anchor = Vector2.zero;
		public bool useLimits;
		public JointAngleLimits2D limits;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;

		public Transform transform { get { return collider == null ? null : collider.transform; } }

		// true when something was hit
		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	// what a collision message receives: the other collider and the contact points
	public class Collision2D
	{
		public Collider2D collider;
		public ContactPoint2D[] contacts;
	}
}
