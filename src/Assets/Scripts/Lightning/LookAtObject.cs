/*
 * Moves this object toward a target while keeping it within radius of eyeCenter, and eases it back
 * to eyeCenter when looking is off or no target is set.
 */
using UnityEngine;

public class LookAtObject : MonoBehaviour {

	Transform thisTransform;

	public Transform lookAtTransform;
	public Transform eyeCenter;

	public bool activateLookAt;

	public float radius;

	public float lookSpeed;

	public float lookAtObjectHeightCorrection;



	// Use this for initialization
	void Start () {
		thisTransform = transform;
		// Looking starts off whatever the Inspector value was.
		activateLookAt = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (activateLookAt && lookAtTransform) {
			LookAt (lookAtTransform.position);
		} else {
			ReturnToSource();
		}
	}

	void LookAt(Vector3 lookAtPosition){
		lookAtPosition.y += lookAtObjectHeightCorrection;
		Vector3 dist = lookAtPosition - thisTransform.position;
		// Each frame covers lookSpeed times deltaTime of the remaining gap, e.g. half of it at
		// speed 10 and 0.05 s; the offset from eyeCenter is then capped at radius.
		Vector3 newPos = thisTransform.position + (dist * Time.deltaTime * lookSpeed);
		Vector3 newPos2 = newPos - eyeCenter.position;
		thisTransform.position = eyeCenter.position + Vector3.ClampMagnitude(newPos2, radius);
	}

	void RotateTo(Vector3 lookAtPosition){
		
	}

	void ReturnToSource(){
		thisTransform.position = Vector3.Lerp (thisTransform.position, eyeCenter.position, Time.deltaTime * lookSpeed);
	}
}
