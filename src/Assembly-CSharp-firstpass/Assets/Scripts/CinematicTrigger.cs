using UnityEngine;

// Starts a cinematic on the hero: with forceRunning the hero runs on its own in runningDirection.
public class CinematicTrigger : MonoBehaviour {

	public int runningDirection = 1;
	public bool forceRunning;

	public void Execute(GameObject hero) {
		HeroController heroController = hero.GetComponent<HeroController>();

		if (forceRunning) {
			heroController.blockMovent = true;
			heroController.forceRunning = true;
			heroController.forceRunningDirection = runningDirection;
			heroController.forceRunningSpeed = heroController.runningSpeed;
		}
	}
}
