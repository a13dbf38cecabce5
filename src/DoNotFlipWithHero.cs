/*
 * Sets this object's local scale to one while the hero faces right and to (-1, 1, 1) while it
 * faces left, overriding any other scale.
 */
using UnityEngine;

public class DoNotFlipWithHero : MonoBehaviour 
{
	private GameObject thisGameObject;
	private Transform thisTransform;
	private Vector3 flippedScale;
	// Use this for initialization
	private void Start () 
	{
		thisGameObject = gameObject;
		thisTransform = transform;
		flippedScale = new Vector3(-1.0f, 1.0f, 1.0f);
	}

	// Update is called once per frame
	private void Update () 
	{
		if (thisGameObject.activeSelf){
			// The scale is written only when it differs from the wanted value.
			if (World.myHeroController.facingRight && thisTransform.localScale != Vector3.one){
				thisTransform.localScale = Vector3.one;
			}
			else if (!World.myHeroController.facingRight && thisTransform.localScale != flippedScale){
				thisTransform.localScale = flippedScale;
			}
		}
	}
}
