// Stands in for Unity's Physics2D: queries answered from the enabled colliders of the active scene objects, and a plain
// fixed step that moves rigidbodies by velocity and gravity, rests them on solid colliders with friction, pushes them out
// of overlaps and sends the trigger and collision messages from overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector2 gravity = new Vector2(0f, -9.81f);

		// Unity's project setting: a ray that starts inside a collider hits it at distance 0, unless this is false
		public static bool queriesStartInColliders = true;

		// solid colliders closer than this touch (Unity's default contact offset); triggers must overlap
		const float contactOffset = 0.01f;
		// the friction of Unity's default physics material
		const float friction = 0.4f;

		class Contact
		{
			public Collider2D a;
			public Collider2D b;
			public bool trigger;
		}

		static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

		// ---- queries ----

		static IEnumerable<Collider2D> Colliders(int layerMask)
		{
			return Engine.SceneComponents<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
			return hits.Length > 0 ? hits[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			Vector2 dir = direction.normalized;
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Colliders(layerMask))
			{
				float t;
				if (c.OverlapPoint(origin))
					t = queriesStartInColliders ? 0f : -1f;
				else
					t = dir.sqrMagnitude == 0f ? -1f : c.RayEntry(origin, dir, distance);
				if (t < 0f || t > distance)
					continue;
				hits.Add(new RaycastHit2D { collider = c, point = origin + dir * t, distance = t });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		// ---- shapes ----

		static bool BoxesTouch(Bounds a, Vector2 min, Vector2 max, float skin)
		{
			return a.min.x <= max.x + skin && a.max.x >= min.x - skin && a.min.y <= max.y + skin && a.max.y >= min.y - skin;
		}

		static bool CircleTouches(Vector2 center, float radius, Collider2D c, Bounds cb)
		{
			CircleCollider2D circle = c as CircleCollider2D;
			if (circle != null)
			{
				float r = radius + circle.worldRadius;
				return (center - (Vector2)cb.center).sqrMagnitude <= r * r;
			}
			Vector2 closest = new Vector2(Mathf.Clamp(center.x, cb.min.x, cb.max.x), Mathf.Clamp(center.y, cb.min.y, cb.max.y));
			return (center - closest).sqrMagnitude <= radius * radius;
		}

		static bool Touching(Collider2D a, Bounds ab, Collider2D b, Bounds bb, float skin)
		{
			CircleCollider2D circle = a as CircleCollider2D;
			if (circle != null)
				return CircleTouches(ab.center, circle.worldRadius + skin, b, bb);
			circle = b as CircleCollider2D;
			if (circle != null)
				return CircleTouches(bb.center, circle.worldRadius + skin, a, ab);
			return BoxesTouch(ab, bb.min, bb.max, skin);
		}

		// ---- simulation ----

		internal static void Reset()
		{
			contacts = new Dictionary<long, Contact>();
			gravity = new Vector2(0f, -9.81f);
			queriesStartInColliders = true;
		}

		internal static void Simulate(float dt)
		{
			List<Collider2D> colliders = Engine.SceneComponents<Collider2D>().Where(c => c.enabled).ToList();
			Dictionary<Collider2D, Rigidbody2D> bodyOf = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
			foreach (Rigidbody2D body in Engine.SceneComponents<Rigidbody2D>().ToList())
				Move(body, dt, colliders, bodyOf);
			SendContacts(colliders, bodyOf);
		}

		static void Move(Rigidbody2D body, float dt, List<Collider2D> colliders, Dictionary<Collider2D, Rigidbody2D> bodyOf)
		{
			Vector2 force = body.force;
			float torque = body.torque;
			body.force = Vector2.zero;
			body.torque = 0f;
			if (body.sleeping)
				return;
			Vector2 v = body.velocity;
			float w = body.freezeRotation ? 0f : body.angularVelocity;
			List<Collider2D> own = colliders.Where(c => bodyOf[c] == body && !c.isTrigger).ToList();
			if (!body.isKinematic)
			{
				float mass = body.mass > 0f ? body.mass : 1f;
				v += (gravity * body.gravityScale + force / mass) * dt;
				v *= 1f / (1f + dt * body.drag);
				if (!body.freezeRotation)
				{
					w += torque / Inertia(own, mass) * Mathf.Rad2Deg * dt;
					w *= 1f / (1f + dt * body.angularDrag);
				}
			}
			Vector2 delta = v * dt;
			if (!body.isKinematic && own.Count > 0)
			{
				List<Bounds> ownBounds = own.Select(c => c.bounds).ToList();
				List<Collider2D> others = colliders.Where(c => !c.isTrigger && bodyOf[c] != body && c.gameObject != body.gameObject).ToList();
				List<Bounds> obstacles = others.Select(c => c.bounds).ToList();
				Vector2 push = PushOut(ownBounds, obstacles);
				float dy = Sweep(1, delta.y, ownBounds, obstacles, out _);
				if (dy != delta.y)
				{
					// resting on a collider, it loses its sliding speed by the friction of Unity's default material
					if (delta.y < 0f)
						v.x = Math.Sign(v.x) * Math.Max(0f, Math.Abs(v.x) + friction * gravity.y * body.gravityScale * dt);
					v.y = 0f;
				}
				Shift(ownBounds, new Vector2(0f, dy));
				float dx = Sweep(0, delta.x, ownBounds, obstacles, out int blocker);
				if (dx != delta.x)
				{
					// a dynamic body in the way is pushed along at the speed it was hit with
					Rigidbody2D pushed = blocker < 0 ? null : bodyOf[others[blocker]];
					if (pushed != null && !pushed.isKinematic && Math.Abs(pushed.velocity.x) < Math.Abs(v.x))
						pushed.velocity = new Vector2(v.x, pushed.velocity.y);
					v.x = 0f;
				}
				delta = push + new Vector2(dx, dy);
			}
			Transform t = body.transform;
			if (delta != Vector2.zero)
				t.position = t.position + (Vector3)delta;
			if (w != 0f)
				t.rotation = Quaternion.AngleAxis(w * dt, Vector3.forward) * t.rotation;
			body.velocity = v;
			body.angularVelocity = w;
		}

		static float Inertia(List<Collider2D> own, float mass)
		{
			if (own.Count == 0)
				return mass;
			Vector3 s = own[0].bounds.size;
			float inertia = mass * (s.x * s.x + s.y * s.y) / 12f;
			return inertia > 1e-4f ? inertia : mass;
		}

		// a collider overlapping an obstacle is pushed out along the axis of least penetration (a body sunk a little into
		// the ground comes up onto it, letters put too close are pushed apart); the bounds move with it
		static Vector2 PushOut(List<Bounds> own, List<Bounds> obstacles)
		{
			Vector2 total = Vector2.zero;
			for (int i = 0; i < own.Count; i++)
				foreach (Bounds b in obstacles)
				{
					Bounds o = own[i];
					float left = o.max.x - b.min.x, right = b.max.x - o.min.x, down = o.max.y - b.min.y, up = b.max.y - o.min.y;
					if (left <= 0f || right <= 0f || down <= 0f || up <= 0f)
						continue;
					float x = o.center.x < b.center.x ? -left : right, y = o.center.y < b.center.y ? -down : up;
					Vector2 push = Math.Abs(x) < Math.Abs(y) ? new Vector2(x, 0f) : new Vector2(0f, y);
					Shift(own, push);
					total += push;
				}
			return total;
		}

		static void Shift(List<Bounds> bounds, Vector2 move)
		{
			for (int i = 0; i < bounds.Count; i++)
				bounds[i] = new Bounds(bounds[i].center + (Vector3)move, bounds[i].size);
		}

		// how far the body's colliders can move along one axis (0 = x, 1 = y) before they touch an obstacle (its index);
		// one within the contact offset of an obstacle's surface is put onto it
		static float Sweep(int axis, float move, List<Bounds> own, List<Bounds> obstacles, out int blocker)
		{
			blocker = -1;
			if (move == 0f)
				return 0f;
			int other = 1 - axis;
			float result = move;
			foreach (Bounds o in own)
				for (int i = 0; i < obstacles.Count; i++)
				{
					Bounds b = obstacles[i];
					if (Get(o.max, other) <= Get(b.min, other) + contactOffset || Get(o.min, other) >= Get(b.max, other) - contactOffset)
						continue;
					if (move < 0f)
					{
						float gap = Get(b.max, axis) - Get(o.min, axis);
						if (result < gap && gap <= contactOffset)
						{
							result = gap;
							blocker = i;
						}
					}
					else
					{
						float gap = Get(b.min, axis) - Get(o.max, axis);
						if (result > gap && gap >= -contactOffset)
						{
							result = gap;
							blocker = i;
						}
					}
				}
			return result;
		}

		static float Get(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : v.y;
		}

		static long PairKey(Collider2D a, Collider2D b)
		{
			return ((long)a.GetInstanceID() << 32) ^ (uint)b.GetInstanceID();
		}

		// Unity reports contacts only where at least one side is a dynamic (non-kinematic) body
		static void SendContacts(List<Collider2D> colliders, Dictionary<Collider2D, Rigidbody2D> bodyOf)
		{
			colliders = colliders.OrderBy(c => c.GetInstanceID()).ToList();
			Dictionary<Collider2D, Bounds> bounds = colliders.ToDictionary(c => c, c => c.bounds);
			Dictionary<long, Contact> current = new Dictionary<long, Contact>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = bodyOf[a], rb = bodyOf[b];
					if (a.gameObject == b.gameObject || ra == rb)
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !(ra != null && !ra.isKinematic) && !(rb != null && !rb.isKinematic))
						continue;
					if (Touching(a, bounds[a], b, bounds[b], trigger ? -1e-5f : contactOffset))
						current[PairKey(a, b)] = new Contact { a = a, b = b, trigger = trigger };
				}
			Dictionary<long, Contact> previous = contacts;
			contacts = current;
			foreach (KeyValuePair<long, Contact> pair in previous)
			{
				Contact old;
				if (!current.TryGetValue(pair.Key, out old) || old.trigger != pair.Value.trigger)
					Send(pair.Value, "Exit");
			}
			foreach (KeyValuePair<long, Contact> pair in current)
			{
				Contact old;
				Send(pair.Value, previous.TryGetValue(pair.Key, out old) && old.trigger == pair.Value.trigger ? "Stay" : "Enter");
			}
		}

		static void Send(Contact contact, string phase)
		{
			Notify(contact.a, contact.b, contact.trigger, phase);
			Notify(contact.b, contact.a, contact.trigger, phase);
		}

		// to the collider's own object, and to its rigidbody's object if that is another one
		static void Notify(Collider2D self, Collider2D other, bool trigger, string phase)
		{
			if (self == null)
				return;
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
			object arg = other;
			if (!trigger)
				arg = other != null ? MakeCollision(self, other) : new Collision2D { collider = other, contacts = new ContactPoint2D[0] };
			GameObject go = self.gameObject;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && body.gameObject != go)
				body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		// contact points at the ends of the touching edge
		static Collision2D MakeCollision(Collider2D self, Collider2D other)
		{
			Bounds a = self.bounds, b = other.bounds;
			float x0 = Math.Max(a.min.x, b.min.x), x1 = Math.Min(a.max.x, b.max.x);
			float y0 = Math.Max(a.min.y, b.min.y), y1 = Math.Min(a.max.y, b.max.y);
			ContactPoint2D p = new ContactPoint2D(), q = new ContactPoint2D();
			if (x1 - x0 >= y1 - y0)
			{
				float y = (y0 + y1) * 0.5f;
				p.point = new Vector2(Math.Min(x0, x1), y);
				q.point = new Vector2(Math.Max(x0, x1), y);
			}
			else
			{
				float x = (x0 + x1) * 0.5f;
				p.point = new Vector2(x, Math.Min(y0, y1));
				q.point = new Vector2(x, Math.Max(y0, y1));
			}
			return new Collision2D { collider = other, contacts = new[] { p, q } };
		}
	}
}
