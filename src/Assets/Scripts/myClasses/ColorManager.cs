using UnityEngine;

namespace myClasses
{
	public static class ColorManager
	{
		// Opacity steps for opacityIndex; 0 keeps the predefined colour's own alpha.
		static float[] opacities = { 1f, 0.75f, 0.5f, 0.25f, 0f };

		// The Overlay lerps its sprite toward the new colour at the given speed.
		public static void ChangeOverlayColor(int colorIndex, int opacityIndex, float speed)
		{
			Overlay overlay = Object.FindObjectOfType<Overlay>();
			Color color = overlay.predefinedColors[colorIndex];
			color.a *= opacities[opacityIndex];
			overlay.overlayColor = color;
			overlay.colorLerpSpeed = speed;
		}
	}
}
