using UnityEngine;

// A teleporter of the Fenrir arena: what it receives appears on it.
public class TeleporterFenrir : MonoBehaviour {

	public void Teleport(GameObject arrival) {
		arrival.transform.position = transform.position;
	}
}
