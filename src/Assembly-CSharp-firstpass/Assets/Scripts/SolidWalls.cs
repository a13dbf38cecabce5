using UnityEngine;

// Press walls: whatever stands between them is checked for being pressed (PressWallsCheck);
// when the hero is crushed the letters stuck to the walls are given back.
public class SolidWalls : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D collider) {
		PressWallsCheck pressWallsCheck = collider.GetComponent<PressWallsCheck>();

		if (pressWallsCheck) {
			pressWallsCheck.transformIsInWallPress = true;
			pressWallsCheck.solidWallsScript = this;
		}
	}

	void OnTriggerExit2D(Collider2D collider) {
		PressWallsCheck pressWallsCheck = collider.GetComponent<PressWallsCheck>();

		if (pressWallsCheck) {
			pressWallsCheck.transformIsInWallPress = false;
		}
	}

	public void ResetLetters() {
		foreach (LetterBehaviour letterBehaviour in GetComponentsInChildren<LetterBehaviour>()) {
			letterBehaviour.keepAlienParenthood = false;
			letterBehaviour.absoluteFixed = letterBehaviour.letterScript.specialDescription == "absolute_fixed";
			letterBehaviour.ParentToOriginalParent(false);
		}
	}
}
