// Stands in for Unity's Screen, Resolution, Cursor, QualitySettings, SystemInfo, RenderSettings and RuntimePlatform.
// Values the player would get from the machine are fixed defaults a host may set, so runs repeat.

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, PS4 = 25, XboxOne = 27, WiiU = 30, Switch = 32
	}

	public struct Resolution
	{
		public int width;
		public int height;
		public int refreshRate;

		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; } = -2;

		/// <summary>The display modes the host offers; the game may pick any with SetResolution.</summary>
		public static Resolution[] resolutions { get; set; } =
		{
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 }
		};

		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }

		// For Engine.Reset: the display and machine settings of this file back to their defaults.
		internal static void Reset()
		{
			SetResolution(1920, 1080, true);
			sleepTimeout = -2;
			Cursor.visible = true;
			QualitySettings.SetQualityLevel(2);
			SystemInfo.operatingSystem = "Linux";
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		}
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class QualitySettings
	{
		/// <summary>The project's quality levels, lowest first.</summary>
		public static string[] names { get; set; } = { "Low", "Med", "High" };

		static int level = 2;

		public static int GetQualityLevel() { return level; }

		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			level = Mathf.Clamp(index, 0, names.Length - 1);
		}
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
