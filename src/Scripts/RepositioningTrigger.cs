/*
 * Smoothly moves the player to a fixed point when it enters this trigger. The target is the first
 * child's position. During the move the player's rigidbody is kinematic and its movement is
 * blocked. Both are released when the move completes.
 */
using UnityEngine;

public class RepositioningTrigger : MonoBehaviour 
{
	private Vector3 lerpPosition;
	private Vector3 startPosition;
	private float lerpIndex;
	public float lerpSpeed = 16.0f;
	private bool lerphero;
	private JustHead justHead;
	
	private void Start() 
	{
		// The target is read once here, so moving the child afterwards does not change where the
		// player is taken.
		lerpPosition = transform.GetChild(0).position;
		startPosition = Vector3.zero;
		lerpIndex = 0.0f;
		lerphero = false;
	}
	
	private void OnTriggerEnter2D(Collider2D myCollider) 
	{
		// While a move is running, further entries are ignored.
		if(myCollider.CompareTag("Player") && !lerphero)
		{
			justHead = myCollider.GetComponent<JustHead>();
			startPosition = justHead.thisTransform.position;
			EnableLerpHero(true);
		}	
	}
	
	private void Update()
	{
		if(lerphero)
			LerpHero();
	}
	
	private void LerpHero()
	{
		// lerpIndex rises by lerpSpeed per second. At 16 and 60 frames per second, each frame adds
		// about 0.27, so the move ends on the fourth frame.
		lerpIndex = Mathf.Clamp(lerpIndex += Time.deltaTime * lerpSpeed, 0.0f, 1.0f);
		justHead.thisTransform.position = Vector3.Lerp(startPosition, lerpPosition, lerpIndex);
		
		// Clamping is what lets the index land exactly on 1.0 for this test.
		if(lerpIndex == 1.0f)
		{
			EnableLerpHero(false);
			lerpIndex = 0.0f;
		}
	}
	
	private void EnableLerpHero(bool condition)
	{
		lerphero = condition;
		justHead.thisRigidBody.isKinematic = condition;
		justHead.blockMovement = condition;
	}
}
