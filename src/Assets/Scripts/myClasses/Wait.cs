using System;
using System.Collections;
using UnityEngine;

namespace myClasses
{
	// Coroutines for StartCoroutine: wait, then call a method by name (SendMessage reaches private ones) or an Action.
	// The wait is in real time, so a call runs while the game is paused (the restart menu's points).
	public static class Wait
	{
		public static IEnumerator CallMethod(float seconds, string methodName, GameObject target)
		{
			yield return new WaitForSecondsRealtime(seconds);
			target.SendMessage(methodName);
		}

		public static IEnumerator CallMethod(float seconds, Action method)
		{
			yield return new WaitForSecondsRealtime(seconds);
			method();
		}

		public static IEnumerator CallMethodAtEndFrame(string methodName, GameObject target)
		{
			yield return new WaitForEndOfFrame();
			target.SendMessage(methodName);
		}

		public static IEnumerator CallMethodAtEndFrame(Action method)
		{
			yield return new WaitForEndOfFrame();
			method();
		}

		// Checks the condition on obj every frame and runs method once it holds.
		public static IEnumerator UntilCondition<T>(T obj, Func<T, bool> condition, Action method)
		{
			while (!condition(obj))
			{
				yield return null;
			}
			method();
		}
	}
}
