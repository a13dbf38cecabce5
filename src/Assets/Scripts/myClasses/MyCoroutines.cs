using System.Collections;
using UnityEngine;

namespace myClasses
{
	public static class MyCoroutines
	{
		// Moves the object toward the destination at speed units per second until it is there.
		public static IEnumerator LerpToPosition(Vector3 destination, GameObject target, float speed)
		{
			Transform targetTransform = target.transform;
			while (targetTransform.position != destination)
			{
				targetTransform.position = Vector3.MoveTowards(targetTransform.position, destination, speed * Time.deltaTime);
				yield return null;
			}
		}
	}
}
