using System.Collections;
using UnityEngine;

namespace myClasses
{
	// The main (orthographic) camera's view in world units, and switching the camera between hero and cinematics.
	public static class CameraManager
	{
		static float HalfHeight()
		{
			return Camera.main.orthographicSize;
		}

		static float HalfWidth()
		{
			return Camera.main.orthographicSize * Camera.main.aspect;
		}

		static Vector3 Center()
		{
			return Camera.main.transform.position;
		}

		public static float CameraRightBound()
		{
			return Center().x + HalfWidth();
		}

		public static float CameraTopBound()
		{
			return Center().y + HalfHeight();
		}

		// Halfway between the centre and the left edge.
		public static float CameraLeftCenterBound()
		{
			return Center().x - HalfWidth() / 2f;
		}

		// Halfway between the centre and the top edge.
		public static float CameraTopCenterBound()
		{
			return Center().y + HalfHeight() / 2f;
		}

		public static bool ObjectsInView(Vector3 position)
		{
			Vector3 center = Center();
			return Mathf.Abs(position.x - center.x) <= HalfWidth() && Mathf.Abs(position.y - center.y) <= HalfHeight();
		}

		// Back from a cinematic: the camera follows the hero at normal speed with dynamic zoom.
		public static void ResetCinematicCamera()
		{
			CameraFollow.cinematicCamera = false;
			CameraFollow.cinematicSpeedFactor = 1;
			CameraFollow.dynamicZoom = true;
			ChangeFocusToHero();
		}

		public static void ChangeFocusToHero()
		{
			CameraFollow.hero = World.hero.transform;
		}

		// At the end of the frame the paper overlay moves under the camera's parent and follows that camera.
		public static IEnumerator PassPaperOverlay(Transform paperOverlay, Camera camera)
		{
			yield return new WaitForEndOfFrame();
			paperOverlay.parent = camera.transform.parent;
			paperOverlay.GetComponent<Overlay>().myCamera = camera;
		}
	}
}
