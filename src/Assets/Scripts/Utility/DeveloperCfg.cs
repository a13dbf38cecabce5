// Build switches: the release build has every developer mode off.
public static class DeveloperCfg
{
	public static bool mPlayerbuild = false;
	public static bool mBetaMode = false;
	public static bool mEventMode = false;
	public static bool mTestMode = false;

	static string buildVersion = "1.0";

	public static bool ShouldHaveAccessToAllSegments()
	{
		return false;
	}

	public static bool ShouldResetEverything()
	{
		return false;
	}

	public static bool ShouldSkipLogos()
	{
		return false;
	}

	public static bool ShouldHideMouseCursor()
	{
		return true;
	}

	// Only builds made for players, testers or events show their version on the menu.
	public static bool ShouldDrawBuildVersion()
	{
		return mPlayerbuild || mBetaMode || mEventMode || mTestMode;
	}

	public static string GetBuildVersion()
	{
		return buildVersion;
	}
}
