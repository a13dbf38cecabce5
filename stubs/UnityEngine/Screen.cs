// Stands in for Unity's Screen, SleepTimeout, Cursor, QualitySettings, SystemInfo, RenderSettings and RuntimePlatform.
// Values the player would get from the machine are fixed defaults a host may set, so runs repeat.

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, LinuxPlayer = 13, WiiU = 30
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are settable here for hosts; in Unity they are read-only.
		/// </summary>
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		// For Engine.Reset: the display and machine settings of this file back to their defaults.
		internal static void Reset()
		{
			width = 1920;
			height = 1080;
			SystemInfo.operatingSystem = "Linux";
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		}
	}

	public static class SleepTimeout
	{
		public const int SystemSetting = -2;
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class QualitySettings
	{
		// Nothing is rendered, so the level changes nothing.
		public static void SetQualityLevel(int index) { }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get; set; } = "Linux";
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
	}
}
