/*
 * Shrinks a mask line's x-scale as it moves, deriving the scale from MyMath.MinMaxInterpolation
 * over 0 to spriteLength against 1 to 0, clamped to 0..1.
 */
using UnityEngine;
using MyFormulas;




public class InkLine : MonoBehaviour {

	private Transform thisTransform;

    public Transform maskLine;

    public float spriteLength;

	private float lastLocalPosition;

	// Use this for initialization
	void Start () {
		
		thisTransform = this.transform;

		
		this.lastLocalPosition = 0f;
	}
	
	// Update is called once per frame
	void Update () {
        
		// Scale is only recomputed on frames where the mask moved toward positive x. Moving back
		// leaves the scale as it was.
		if(this.lastLocalPosition < this.maskLine.localPosition.x){
			
			Vector3 maskLineLocalScale = this.maskLine.localScale;
			
			maskLineLocalScale.x = Mathf.Clamp(MyMath.MinMaxInterpolation(0f, this.spriteLength, 1f, 0f, this.maskLine.localPosition.x), 0f, 1f);
			
			
			this.maskLine.localScale = maskLineLocalScale;
		}
		
		this.lastLocalPosition = this.maskLine.localPosition.x;

		}
}
