using UnityEngine;

// The Wii U touch-screen helper of the scrambler and the display (global, so it hides UnityEngine.Touch).
// simulatingNintedoPlatform makes them take the touch path on other platforms.
public class Touch : MonoBehaviour
{
	public bool simulatingNintedoPlatform;
}
