/*
 * True only when the app runs on the Wii U.
 */
using UnityEngine;

namespace myClasses
{
	public static class PlatformIndependant
	{
		public static bool RunsOnNintendoPlatform()
		{
			return Application.platform == RuntimePlatform.WiiU;
		}
	}
}
