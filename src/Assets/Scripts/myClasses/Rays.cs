using UnityEngine;

namespace myClasses
{
	// 2D ray helpers. A ray goes from a point toward a second point, for the given distance; debug draws it.
	public static class Rays
	{
		public static RaycastHit2D CastRay(Vector2 origin, Vector2 towardPoint, float distance, LayerMask mask, bool debug = false)
		{
			Vector2 direction = (towardPoint - origin).normalized;
			if (debug)
			{
				Debug.DrawLine(origin, origin + direction * distance);
			}
			return Physics2D.Raycast(origin, direction, distance, mask);
		}

		public static Transform RayHit(Vector3 origin, Vector3 towardPoint, float distance, LayerMask mask, bool debug)
		{
			RaycastHit2D hit = CastRay(origin, towardPoint, distance, mask, debug);
			return hit ? hit.transform : null;
		}

		// Vector2.zero when nothing is hit.
		public static Vector2 RayHitPoint(Vector3 origin, Vector3 towardPoint, float distance, LayerMask mask, bool debug)
		{
			RaycastHit2D hit = CastRay(origin, towardPoint, distance, mask, debug);
			return hit ? hit.point : Vector2.zero;
		}

		// Three rays down from origin: at its x and halfWidth to each side.
		public static bool GroundCheck(Vector3 origin, float halfWidth, float length, LayerMask mask)
		{
			string groundType = string.Empty;
			Transform groundTransform = null;
			return GroundCheck(origin, halfWidth, length, mask, ref groundType, ref groundTransform);
		}

		// Also gives the tag and transform of the ground hit, or empty and null when there is none.
		public static bool GroundCheck(Vector3 origin, float halfWidth, float length, LayerMask mask, ref string groundType, ref Transform groundTransform)
		{
			float[] offsets = { 0, -halfWidth, halfWidth };
			foreach (float offset in offsets)
			{
				Vector2 start = new Vector2(origin.x + offset, origin.y);
				RaycastHit2D hit = CastRay(start, start + Vector2.down, length, mask);
				if (hit)
				{
					groundType = hit.transform.tag;
					groundTransform = hit.transform;
					return true;
				}
			}
			groundType = string.Empty;
			groundTransform = null;
			return false;
		}
	}
}
