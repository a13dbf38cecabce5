/*
 * Entering the 2D trigger makes ColorManager shift the overlay to the configured color and opacity
 * at the set speed.
 */
using UnityEngine;

public class PaperOverlayTrigger : MonoBehaviour {

	private Overlay overlayScrip;

	public int colorIndex;
	public int opacityIndex;

	public float colorChangeSpeed;

	void OnTriggerEnter2D() {
		myClasses.ColorManager.ChangeOverlayColor(colorIndex,opacityIndex,colorChangeSpeed);
	}
}
