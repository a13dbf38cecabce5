using UnityEngine;

public class OtherGoldenSonar : MonoBehaviour {

	// Use this for initialization
	void Start () {
        WordCraft.otherGoldenCollider = GetComponent<CircleCollider2D>();
	}
}
