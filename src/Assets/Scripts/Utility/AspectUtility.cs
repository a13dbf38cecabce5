using UnityEngine;

// The game view is kept at 16:9: the rectangle (pixels) it takes on the screen, with bars above and below or at the sides.
public static class AspectUtility
{
	public const float wantedAspectRatio = 16f / 9f;

	// Pixel height of the reference resolution (1920x1080) the world layout was made for.
	public const int WorldHeight = 1080;

	static bool ScreenIsWider()
	{
		return (float)Screen.width / Screen.height > wantedAspectRatio;
	}

	public static float screenWidth
	{
		get { return ScreenIsWider() ? Screen.height * wantedAspectRatio : Screen.width; }
	}

	public static float screenHeight
	{
		get { return ScreenIsWider() ? Screen.height : Screen.width / wantedAspectRatio; }
	}

	public static float xOffset
	{
		get { return (Screen.width - screenWidth) / 2f; }
	}

	public static float yOffset
	{
		get { return (Screen.height - screenHeight) / 2f; }
	}

	public static bool IsAspect_16_10()
	{
		return Mathf.Abs((float)Screen.width / Screen.height - 1.6f) < 0.01f;
	}
}
