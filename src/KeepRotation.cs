using UnityEngine;

public class KeepRotation : MonoBehaviour {

	public Vector3 eulerAngles;

	private Transform thisTransform;

	// Use this for initialization
	void Start () {
	
		this.thisTransform = this.transform;


	}
	
	// Update is called once per frame
	void Update () {
	
		if(this.thisTransform.eulerAngles != this.eulerAngles){
			this.thisTransform.eulerAngles = this.eulerAngles;
		}
	}
}
