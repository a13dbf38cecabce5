/*
 * Drives a looping room through one trigger component whose behaviour is picked by the triggerType
 * string. "enable_loop" turns the loop on and spreads the portal triggers to the view edges.
 * "fall" sends colliders to a respawn point. "run_left" and "run_right" make the hero run outward,
 * then teleport it, and any letters it pushes, to the opposite edge. A beam moves from willBeam,
 * set by ForceRun, to justBeamed, set by Beam, and Update clears both once the hero is back past
 * the far trigger. Update reads heroController only in those states, and only the path through
 * OnTriggerEnter2D fetches it and sets them.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfinityRoomTriggers : MonoBehaviour {

	private HeroController heroController;

	private Transform thisTransform;

	/// <summary>
	/// Positions in portalTriggers.triggerList of the left and right edge triggers;
	/// ActivateTriggers, Update, BeamLetter and ForceRun's neighbours all index the list with these
	/// two values.
	/// </summary>
	private const int leftTriggerIndex = 3;
	private const int rightTriggerIndex = 4;
	public PortalTriggers portalTriggers;
	public Transform respawnPoint;

	public string triggerType ;

	private bool justBeamed ;

	private bool willBeam ;

	/// <summary>
	/// Letters the hero was pushing when they crossed a run trigger; each is added once, shifted by
	/// the hero's beam distance in Beam, and then the list is cleared.
	/// </summary>
	private List<GameObject> lettersBeingPushed;

	private bool triggerActivated;

	/// <summary>
	/// Used as the camera's orthographic size: multiplied by the aspect ratio it gives the
	/// half-width from the view centre to each edge trigger.
	/// </summary>
	private float overrideCameraOrthographicSize;

	public float redTriggerPushForce = 1f;

	public Animator infinityAnimator;
	public Assets infinityAsset;

	public Animator ikarusAnimator;

	// Use this for initialization
	void Start () {

		overrideCameraOrthographicSize = 24;
		thisTransform = this.transform;
		willBeam = false;
		justBeamed = false;
		lettersBeingPushed = new List<GameObject> ();
		triggerActivated = false;

		redTriggerPushForce = 1f;

	}
	
	// Update is called once per frame
	void Update () {

		// While a beam is pending, run_left beams once the hero is more than one body-collider
		// width left of the right portal trigger; run_right mirrors this against the left trigger.
		if(willBeam ){

			if(triggerType == "run_left"){

				Transform rightTrigger = this.portalTriggers.triggerList[rightTriggerIndex].transform;

				if(heroController.thisTransform.position.x < rightTrigger.position.x - heroController.normalBodyColliderSize.w){

					Beam();
				}
			
			}

			if(triggerType == "run_right"){
			
				Transform leftTrigger = this.portalTriggers.triggerList[leftTriggerIndex].transform;
				
				if(heroController.thisTransform.position.x > leftTrigger.position.x + heroController.normalBodyColliderSize.w){

					Beam();
				}
			}

	
		} 
		else if(justBeamed){
		
			// After a beam, the same distance test tells when the hero has run back inside the far
			// trigger, which ends the sequence.
			bool beamFinished = false;

			if(triggerType == "run_left"){
				
				Transform rightTrigger = this.portalTriggers.triggerList[rightTriggerIndex].transform;
				
				if(heroController.thisTransform.position.x < rightTrigger.position.x - heroController.normalBodyColliderSize.w){
					
					beamFinished = true;
				}

			}
			
			if(triggerType == "run_right"){
				
				Transform leftTrigger = this.portalTriggers.triggerList[leftTriggerIndex].transform;
				
				if(heroController.thisTransform.position.x > leftTrigger.position.x + heroController.normalBodyColliderSize.w){
					
					beamFinished = true;
				}	
			}

			if( beamFinished ){

				// Hands control back to the player and re-enables the portal triggers that
				// ForceRun switched off, so a later entry can start another run.
				heroController.forceRunning = false;
				heroController.blockMovent = false;

				justBeamed = false;
				willBeam = false;

				foreach(GameObject triggerObject in portalTriggers.triggerList){
					triggerObject.SetActive(true);
				}
	
			}

		}

	}


	void OnTriggerExit2D(Collider2D collider){

	}

    public void EnableWordCraft()
    {
        infinityAnimator.SetBool("camera_centered", true);
        this.infinityAsset.ActivateAsset(true, "loop", null);
        this.ActivateTriggers();
        this.triggerActivated = true;
    }
	void OnTriggerEnter2D (Collider2D collider)
	{
		// Fetched on every entry, so Update and the helpers below use the hero found at the last
		// trigger contact.
		this.heroController = World.hero.GetComponent<HeroController>();

		if (this.triggerType == "enable_loop" && ! this.triggerActivated)
		{
			this.EnableWordCraft();
			ikarusAnimator.SetTrigger("activate");

		}
		else if (this.triggerType == "fall")
		{
			// Any collider is moved to the respawn point, not only the hero.
			collider.transform.position = this.respawnPoint.position;

            // On objects whose name contains Red, the player instead lands one unit right of the
            // respawn point with its vertical speed zeroed, so it does not keep its falling speed.
            if (this.name.Contains("Red") && collider.tag == "Player")
            {
                collider.transform.position = new Vector3(respawnPoint.position.x + 1f, respawnPoint.position.y, respawnPoint.position.z);

                Vector2 heroVelocity = heroController.thisRigidBody.velocity;

                heroVelocity.y = 0;


                heroController.thisRigidBody.velocity = heroVelocity;
            }

		}
		else
		{
			// Reached by run triggers and by enable_loop once it is already active; any pull in
			// progress is cancelled first.
			if( this.heroController.pullingLetter )
			{
				this.heroController.PullingBools(false);
				this.heroController.animator.SetBool("pushLetter", false);
				this.heroController.pushLetter = false;
			}

			bool moveHero = true;
			
			// A letter that enters while the hero pushes is recorded once and lets the hero be
			// run. A letter that enters on its own and has already crossed outward is beamed to
			// the opposite edge instead.
			if (collider.CompareTag("letter"))
			{
				moveHero = false;
				
				if(this.heroController.pushLetter)
				{
					if(! this.lettersBeingPushed.Contains(collider.gameObject))
					{
						this.lettersBeingPushed.Add(collider.gameObject);

						Debug.Log("LETTER ADDED TO LIST NOW WITH "+lettersBeingPushed.Count+" OBJECTS");

						moveHero = true;
					}
					else
					{
						Debug.Log("LETTER ALREADY ADDED TO LIST WITH "+lettersBeingPushed.Count+" OBJECTS");
					}
				}
				else
				{
					if( this.triggerType == "run_right"){
						if( collider.transform.position.x > this.thisTransform.position.x)
						{
							BeamLetter(collider, "toLeft");
						}
						
					}
					
					if( this.triggerType == "run_left"){
						if( collider.transform.position.x < this.thisTransform.position.x)
						{
							BeamLetter(collider, "toRight");
						}
						
					}
				}
			}

			// No new forced run starts while a beam is pending or finishing.
			if( willBeam || justBeamed){

				moveHero = false;

			}

			// The hero is run outward only when it enters from the inner side; for example,
			// run_left fires when the hero's x is greater than the trigger's x.
			if( moveHero ){

				if( this.triggerType == "run_left"){
					if(this.heroController.transform.position.x > this.thisTransform.position.x)
					{
						ForceRun(-1);
					}
					
				}
				
				if( this.triggerType == "run_right"){
					if(this.heroController.transform.position.x < this.thisTransform.position.x)
					{
						ForceRun(1);
					}
					
				}
	
			}
		}
    
    }
	

	/// <summary>
	/// Places the letter at the opposite portal trigger, 1.5 units above it at z 0, then gives it a
	/// horizontal speed of 10. The "toRight" direction flips this to -10, so a letter leaving on
	/// the left reappears on the right still moving left. The collider needs a LetterBehaviour
	/// component.
	/// </summary>
	private void BeamLetter(Collider2D collider, string dir){

		if(this.triggerType == "run_right")
		{
			collider.transform.position = new Vector3(this.portalTriggers.triggerList[leftTriggerIndex].transform.position.x, this.portalTriggers.triggerList[leftTriggerIndex].transform.position.y + 1.5f, 0);
		}
		else if(this.triggerType == "run_left")
		{
			collider.transform.position = new Vector3(this.portalTriggers.triggerList[rightTriggerIndex].transform.position.x , this.portalTriggers.triggerList[rightTriggerIndex].transform.position.y + 1.5f, 0);
		}

		Rigidbody2D letterRigidbody = collider.GetComponent<LetterBehaviour>().thisRigisbody2D;
		
		Vector2 velocity = new Vector2(10,0);
		
		if(dir == "toRight"){
			
			velocity.x = -velocity.x;
		}

		letterRigidbody.velocity = velocity;	
	}

	/// <summary>
	/// Switches every portal trigger on and sets the edge triggers at triggerCenterX ± ratio × 24,
	/// taken from this object's first child. For example, a 1920×1080 screen gives a ratio of 1.778
	/// and edges about 42.7 units to each side.
	/// </summary>
	private void ActivateTriggers(){

		foreach(GameObject triggerObject in portalTriggers.triggerList){
			triggerObject.SetActive(true);
		}

		float ratio = (float)Screen.width / (float)Screen.height;

		float triggerCenterX = thisTransform.GetChild(0).position.x ;

		Transform leftTrigger = this.portalTriggers.triggerList[leftTriggerIndex].transform;
		leftTrigger.position = new Vector3(triggerCenterX - ratio * overrideCameraOrthographicSize, leftTrigger.position.y ,0);

		Transform rightTrigger = this.portalTriggers.triggerList[rightTriggerIndex].transform;
		rightTrigger.position = new Vector3(triggerCenterX + ratio * overrideCameraOrthographicSize, rightTrigger.position.y,0);


	}

	/// <summary>
	/// Locks the hero into running in runningDirection (-1 for left, 1 for right). It uses pushing
	/// speed when the hero is lifting or pushing a letter and running speed otherwise, then marks a
	/// beam as pending.
	/// </summary>
	private void ForceRun(int runningDirection){


		heroController.blockMovent = true;

		heroController.forceRunning = true;

		heroController.forceRunningDirection = runningDirection;

		if(heroController.liftedLetter)
		{
			heroController.forceRunningSpeed = heroController.pushingSpeed;
			heroController.animator.SetFloat("walkIdleIndex",1f);
		}
		else if(heroController.pushLetter)
		{
			heroController.forceRunningSpeed = heroController.pushingSpeed;	
			heroController.pushLetterBools(true);
			heroController.animator.SetFloat("pushWalkIndex",1f);
		}
		else
		{
			heroController.forceRunningSpeed = heroController.runningSpeed;
		}

		willBeam = true;

		// Disabling the portal triggers stops further enter events during the run; Update switches
		// them back on when the beam finishes.
		foreach(GameObject triggerObject in portalTriggers.triggerList){
			triggerObject.SetActive(false);
		}


		// keep this trigger active while the portal triggers are disabled

		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// Places the hero two body widths beyond the opposite view edge, which is measured from the
	/// main camera's x rather than from the child used in ActivateTriggers. Pushed letters move by
	/// the same distance. For example, with camera x 0, ratio 1.778 and width 1, run_left puts the
	/// hero at 44.7, so a hero at -40 moves 84.7 units.
	/// </summary>
	private void Beam(){

		float ratio = (float)Screen.width / (float)Screen.height;
		float triggerCenterX = Camera.main.transform.position.x ;
		
		float splitPointLeft = triggerCenterX - ratio * overrideCameraOrthographicSize;
		float splitPointRight = triggerCenterX + ratio * overrideCameraOrthographicSize;

		float heroPositionBeforeBeam = heroController.transform.position.x;

		float beamDistance = 0f;
		if(this.triggerType == "run_left"){
			
			heroController.transform.position = new Vector3(splitPointRight + 2* heroController.normalBodyColliderSize.w , heroController.thisTransform.position.y  , 0);

			beamDistance = heroController.transform.position.x - heroPositionBeforeBeam;
		}
		else if(this.triggerType == "run_right"){
			
			heroController.transform.position = new Vector3(splitPointLeft - 2 * heroController.normalBodyColliderSize.w , heroController.thisTransform.position.y , 0);

			beamDistance = heroController.transform.position.x - heroPositionBeforeBeam;
		}


		foreach(GameObject letter in lettersBeingPushed){

			letter.transform.position = new Vector3(letter.transform.position.x + beamDistance, letter.transform.position.y ,0);
		}

		lettersBeingPushed.Clear();

		willBeam = false;

		justBeamed = true;

		
	}

}
