using UnityEngine;

// Sets up the letter teleporters an ActivationTrigger hands over and switches them on or off.
public class TeleporterConfigurator : MonoBehaviour {

	public GameObject[] teleporters;

	public void ConfigureTeleporters(GameObject[] teleporterObjects) {
		teleporters = teleporterObjects;
		EnableTeleporters(true);
	}

	public void EnableTeleporters(bool condition) {
		foreach (GameObject teleporter in teleporters) {
			teleporter.SetActive(condition);
		}
	}
}
