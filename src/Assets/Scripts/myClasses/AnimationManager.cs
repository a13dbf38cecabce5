using UnityEngine;

namespace myClasses
{
	public static class AnimationManager
	{
		// Keeps an Animator already found; otherwise takes the object's own, or its first child's.
		public static void GetMainAnimator(Transform target, ref Animator animator)
		{
			if (animator == null)
			{
				animator = target.GetComponentInChildren<Animator>();
			}
		}
	}
}
