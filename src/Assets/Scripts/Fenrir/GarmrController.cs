using UnityEngine;

// Garmr in the Fenrir fight.
public class GarmrController : MonoBehaviour {

	public void HideGarmr(bool condition) {
		gameObject.SetActive(!condition);
	}
}
