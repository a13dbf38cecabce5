using UnityEngine;

// A heavy object that a lightning animation puts back where it started.
public class Heavy : MonoBehaviour {

	private Vector3 startPosition;

	void Start() {
		startPosition = transform.position;
	}

	public void ResetHeavy() {
		transform.position = startPosition;
	}
}
