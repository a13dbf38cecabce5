/*
 * Controls the rolling head before it finds the body. It rolls until it collides with a
 * head_braker, then moves with horizontal input while grounded, switching gravity scale by ground
 * and fall state, and it can be pushed off walls or bounced. When its trigger meets a body_e
 * object, it hides that body, freezes itself and spawns the hero prefab aligned so the hero's head
 * sprite sits on this head. It then lerps its own rotation to a fixed angle and destroys its
 * parent shortly after. Input movement waits until blockMovement, wallCollision, bodyFound and
 * fallingOfDump are all false.
 */
using UnityEngine;
using System.Collections;


using myClasses;

public class JustHead : MonoBehaviour {

	private bool groundCollision;

	public GameObject heroPrefab;

	public Transform thisTransform;
	public Rigidbody2D thisRigidBody;

	public float headSpeed;

	public bool headIsGrounded;

	private bool headIsFalling;

	private bool headRolling;

	public bool resetRotation;

	public float startRotation;

	private float resetRotationSpeed;

	private float lerpIndex;

	public float normalGravityScale;
	public float noInputGravityScale;

	public Vector2 pushOutForce;
	public Vector2 bounceForce;


	public bool wallCollision;

	private bool triggerActive;

	public bool bodyFound;

	private float halfWidth;

	private bool playingIntro;

	public bool blockMovement;

	public float groundRayLength;

	public float repositionOnGroundRayLength;

	public bool fallingOfDump = true;
	


	public JustHead(){}

	// Use this for initialization
	void Start () {

		thisTransform = this.transform;
		thisRigidBody = this.GetComponent<Rigidbody2D>();

	
		headSpeed = 5f;
		headIsFalling = false;
		headRolling = true;
		resetRotation = false;
		startRotation = 0f;
		resetRotationSpeed = 13f;
		lerpIndex = 0f;
		normalGravityScale = 10f;
		noInputGravityScale = 10f;
		pushOutForce = new Vector2(180f, 550f);
		bounceForce = new Vector2(0f,200f);
		wallCollision = false;

		triggerActive = true;
		bodyFound = false;
		// Serves both as the ground-ray half width and as the height the head is set above the
		// ground; for example, a lossy x scale of 2 gives 0.8.
		halfWidth = thisTransform.lossyScale.x * 0.4f;
		playingIntro = true;
		this.blockMovement = false;
		this.groundCollision = false;

		this.groundRayLength = 0.5f;

		this.repositionOnGroundRayLength = 3f;

		this.fallingOfDump = true;
	}

	void OnCollisionEnter2D (Collision2D collision)
	{

		// Only the first head_braker hit counts: the braker's collider is switched off a second
		// later, and the head gets an upward speed of 6 with drag 0.5.
		if(headRolling){
			if(collision.collider.tag == "head_braker"){

				StartCoroutine(DisableCollider(1f, collision.collider));

				headRolling = false;
				thisRigidBody.velocity = new Vector2(0,6f);
				thisRigidBody.drag = 0.5f;
			}
		}
	}
	
	void OnTriggerEnter2D (Collider2D collider)
	{
		if(triggerActive){
			
			// Runs once, because triggerActive is then cleared; the rotation is captured for
			// ResetRotation, and the collider and physics are switched off so the head stays put
			// while the hero replaces it.
			if(collider.tag == "body_e"){
				

				collider.transform.gameObject.SetActive(false);
				startRotation = thisTransform.eulerAngles.z;
				resetRotation = true;

				triggerActive = false;
				bodyFound = true;
			
				this.GetComponent<HeadSounds>().enabled = false;


			

				this.GetComponent<Collider2D>().enabled = false;
				this.thisRigidBody.isKinematic = true;

				InstantiateHero(collider.transform);	
			}
		
		}
	}
	
	void FixedUpdate () {

		Vector3 origin = this.thisTransform.position;

		headIsGrounded = Rays.GroundCheck(origin, this.halfWidth, this.groundRayLength ,World.staticGroundLayer);

		if(this.headIsGrounded){

			// groundCollision makes landing a one-time event: the snap runs on the first grounded
			// FixedUpdate after being airborne, and never during the intro.
			if( ! this.groundCollision && ! this.playingIntro){

				this.groundCollision = true;

				RepositionOnGroundTouch();

			}

		}
		else
		{
			this.GroundCollision(false);
		}


	}

	void Update () {



		if( ! this.blockMovement && ! wallCollision && ! bodyFound && ! this.fallingOfDump )
		{

			// The first horizontal input during the intro ends it and hands the head to physics.
			if( World.playingIntro && MyInput.HorizontalInput())
			{

				World.playingIntro = false;

				thisRigidBody.isKinematic = false;
			}
			

			MoveHead();


		}

		// Once lerpIndex reaches 1 it is clamped there and the condition stays true, so each later
		// frame reapplies the final angle.
		if(resetRotation && lerpIndex <= 1){
			
			ResetRotation();
			
		}


	}

	private void GroundCollision(bool condition){

		if(this.groundCollision != condition){

			this.groundCollision = condition;
		}
	}

	public void PlayingIntro(bool condition){

		if(this.playingIntro != condition){

			this.playingIntro = condition;
		}
	}

	private void BreakFall(){

		Vector2 newVelocity = thisRigidBody.velocity;

		newVelocity.y = 0;

		thisRigidBody.velocity = newVelocity;
	}

	private void RepositionOnGroundTouch(){



		Vector2 origin = new Vector2(thisTransform.position.x,thisTransform.position.y);

		Vector3 direction = new Vector3(origin.x, origin.y - 1, 0);

		RaycastHit2D hit = Rays.CastRay(origin, direction, this.repositionOnGroundRayLength,World.staticGroundLayer,true);

		Vector2 hitPoint = hit.point;

		// A zero hit point counts as no hit. Otherwise, on ground tagged "ground", the head is set
		// halfWidth above the hit point and its vertical speed is cut.
		if( hitPoint != Vector2.zero && hit.transform.tag == "ground"){
		
			Vector3 newPosition = thisTransform.position;

			newPosition.y = hitPoint.y + halfWidth;

			

			this.thisTransform.position = newPosition;

			this.BreakFall();

		}

	}

	private IEnumerator DisableCollider(float waitTime, Collider2D collider){

		yield return new WaitForSeconds(waitTime);

		collider.enabled = false;


	}

	private void ResetRotation(){

		if(lerpIndex == 0){

			thisRigidBody.isKinematic = true;

		}

		
		// Advances by deltaTime × 13; at 0.02 s per frame the index goes 0.26, 0.52, 0.78, then
		// 1.0 after four frames.
		lerpIndex = Mathf.Clamp(lerpIndex += Time.deltaTime * resetRotationSpeed , 0 , 1);


		
		Vector3 rotation = Vector3.zero;
		
		rotation.z = Mathf.Lerp(startRotation, 89.7f, lerpIndex);
		
		thisTransform.eulerAngles = rotation;	
	
	}

	/// <summary>
	/// Grounded without input uses noInputGravityScale unless the head is falling or against a
	/// wall. Grounded with input uses normal gravity and clears the fall once vertical speed is
	/// under 1. Airborne uses normal gravity and flags a fall when vertical speed drops below -1.
	/// </summary>
	private void SwitchGravityScale(){

		if(this.headIsGrounded){

			if( ! MyInput.HorizontalInput()){

				if( ! this.headIsFalling && ! this.wallCollision){

					thisRigidBody.gravityScale = this.noInputGravityScale;

				}


			}
			else
			{
				thisRigidBody.gravityScale = this.normalGravityScale;

				if( this.headIsFalling ){

					if(Mathf.Abs(thisRigidBody.velocity.y) < 1f)
						this.headIsFalling = false;


				}

			}
  
		}
		else
		{


			thisRigidBody.gravityScale = this.normalGravityScale;

			if(thisRigidBody.velocity.y < -1f){

				
				this.headIsFalling = true; 
			}
		}

	}

	private void MoveHead(){

		
		if( ! wallCollision){
			
			if(headIsGrounded){
				
				// Grounded speed is set directly from the axis; for example, axis 0.5 × headSpeed
				// 5 gives 2.5. In the air, the velocity eases toward zero by deltaTime × 3 each
				// frame.
				float scale = Input.GetAxis(MyInput.horizontalAxe) * headSpeed;
				
				
				Vector2 newVelocity = thisRigidBody.velocity;
				
				newVelocity.x = scale;
				
				
				thisRigidBody.velocity = newVelocity;

			
			}
			else
			{
				thisRigidBody.velocity = Vector2.Lerp(thisRigidBody.velocity,Vector2.zero, Time.deltaTime * 3f); 
			}


			
			
			SwitchGravityScale();
			
		}
	}

	private void ResetWallCollision(){

		this.wallCollision = false;
	}

	/// <summary>
	/// Pushes the head away from the wall's side: with pushOutForce (180, 550) and the wall to the
	/// right, the force becomes (-180, 550). wallCollision blocks input until ResetWallCollision
	/// runs 0.4 s later.
	/// </summary>
	public void PushOut(Transform wall){


		this.wallCollision = true;


		this.thisRigidBody.gravityScale = this.normalGravityScale;

		thisRigidBody.velocity = Vector2.zero;

		Vector2 force = this.pushOutForce;

		if(wall.position.x > this.thisTransform.position.x){

			force.x = -this.pushOutForce.x;
		}

		this.thisRigidBody.AddForce(force);

		StartCoroutine(Wait.CallMethod(0.4f, "ResetWallCollision", this.gameObject));


	}

	public void Bounce(){



		this.thisRigidBody.gravityScale = this.normalGravityScale;
		thisRigidBody.velocity = Vector2.zero;
		this.thisRigidBody.AddForce(this.bounceForce);

		
	}

	/// <summary>
	/// Spawns the hero at the head's position, then shifts it by the head position minus the
	/// headSprite position so the sprite lands on the head. For example, a head at (5, 2) and a
	/// sprite spawned at (5.3, 3) move the hero to (4.7, 1). The ground check and configuration run
	/// after the move, and the parent is destroyed 0.17 s later.
	/// </summary>
	private void InstantiateHero(Transform bodyE){

		Vector3 heroPosition = this.thisTransform.position;

		World.hero = Instantiate(this.heroPrefab, heroPosition , Quaternion.identity);

		World.myHeroEasterEggs = World.hero.GetComponent<HeroEasterEggs>();


		Camera.main.GetComponent<MainCamera> ().AudioListenerActive (false);

		HeroController heroController = World.hero.GetComponent<HeroController>();
		heroController.thisRigidBody.isKinematic = true;


		Vector3 distanceToCenter = heroController.headSprite.position;
		distanceToCenter.y = heroPosition.y - distanceToCenter.y;
		distanceToCenter.x = heroPosition.x - distanceToCenter.x;

		heroPosition.x += distanceToCenter.x;
		heroPosition.y += distanceToCenter.y;

		World.hero.transform.position = heroPosition;


		CameraFollow.hero = World.hero.transform;

		heroController.GetGroundCheckPosition();


		heroController.ConfigureHero();

		heroController.headSprite.eulerAngles = this.thisTransform.eulerAngles;

		heroController.heroHead.GetComponent<HeroHead>().GetBody(bodyE);

		Destroy(this.thisTransform.parent.gameObject,0.2f - 0.03f);

	}
}
