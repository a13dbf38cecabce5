using UnityEngine;

// The portal triggers of the infinity room (index 3 left portal, 4 right portal).
public class PortalTriggers : MonoBehaviour {

	public GameObject[] triggerList;
}
