/*
 * Runs one scripted reaction on the hero, the camera and cinematic objects when a Player-tagged
 * collider enters this trigger or when Execute is called from outside. The reactions enum picks
 * the case, and triggerEntered stops it from repeating until the player leaves. The hero
 * controller and main camera are looked up lazily every Update because the hero can be replaced by
 * InstantiateHero. Two flags hand work to later frames: lerpToCinematicHero makes Update slide the
 * hero onto cinematicHero, and mainCameraFollowingCinematic makes LateUpdate poll until the main
 * camera rig reaches the cinematic camera. BalanceScared, ForceRunning, ActivateCinematicAnimation
 * and DisableLofH are also called by their name strings through myClasses.Wait, so renaming them
 * breaks those calls.
 */
using UnityEngine;
using System.Collections;

public class HeroCinematicReactions : MonoBehaviour {

	Transform thisTransform;
	/// <summary>
	/// Once true, Execute does nothing. Start clears it, and OnTriggerExit2D may clear it again.
	/// </summary>
	public bool triggerEntered			= false;

	HeroController heroController;

	public Reactions reactions = Reactions.MakeKinematic;

	public GameObject[] objectsReactingOnCinematic;

	public bool doNotDisableMainCamera 	= false;
	/// <summary>
	/// Each value selects one case in Execute's switch.
	/// </summary>
	public enum Reactions {MakeKinematic, Stop, Balance_Scared, LoadChapter, ShowRestartMenu, SwitchToCinematic, DontMove, GarnrFearBuildUp, SwitchToBossIntroCinematic, GoToCinematicIdle, ScrambleTutPushLetter, ScrambleTutStart, AfterFearBuildUp,
						   JustTriggerAnimation, GoToSimpleCinematicCamera }
	public bool leapOfFaithCinematic 			= false;
	Transform lofHTransform;
	public bool activateCinematicAnimationImidiatly 			= false;
	public bool activateCinematicAnimationWithDelay 			= false;
	public float activationDelay;
	public float cinematicSpeedFactor;
	public int chapterToLoad;
	public float waitForLoad 					= 0f;
	public Vector2 brakeSpeeds;
	public bool lerpInAir 						= false;
	public bool flip 							= false;
	public int flipDirection;
	public bool isKinematic 					= false;
	public bool releaseBlockMovement			= false;
	public bool alwaysTrigger					= false;
	public GameObject heroPrefab;
	public bool getParallaxStuff 				= false;
	public Animator cinematicAnimator;
	public Camera cinematicCamera;
	public Transform resetCameraFollowTransform;

	Transform cinematicCameraTransform;
	Camera mainCamera;
	Transform mainCameraTransform;
	public Transform cinematicHero;

	// Interpolation stuff
	public float lerpSpeed;
	/// <summary>
	/// Progress of the hero slide, from 0 to 1. LerpToCinematicHero clamps it so that reaching
	/// exactly 1 can be tested.
	/// </summary>
	float lerpIndex = 0f;
	Vector3 lerpStartPosition;
	bool lerpToCinematicHero 					= false;
	/// <summary>
	/// Set by ChangeCameraFollowGizmo and cleared once the main camera hands over to the cinematic
	/// camera, or by the reset methods.
	/// </summary>
	bool mainCameraFollowingCinematic 			= false;

	public bool disableMainCamera				= false;
	public bool destroyPaperOverlay				= false;
	public GameObject[] instantiationObjects;
	public Transform[] instantiationPositions;

	public bool musicVolumeDown					= false;

	public Transform heroInstantiationPosition;

	public float zoomA;
	public float zoomB;
	public Transform zoomPointA;
	public Transform zoomPointB;

	public bool heroIsintoxocated				= false;
	

	// Use this for initialization
	void Start(){
		// initialize
		triggerEntered = false;
		thisTransform			= transform;

		if(getParallaxStuff){
			// The coroutine waits until the end of the frame before reading the child hierarchy.
			StartCoroutine(GetParallaxStuff());
		}

		lerpStartPosition 			= Vector3.zero;
		lerpIndex 					= 0f;
		lerpToCinematicHero 		= false;
		mainCameraFollowingCinematic = false;
		if(cinematicCamera){
			cinematicCameraTransform = cinematicCamera.transform;
		}

		// Camera.main may still be null here. Update retries every frame.
		GetMainCamera();

		// destroy current overlay - is used to deactivate overlay Camera
		if(destroyPaperOverlay){
			// Assumes the main camera was found above and sits two levels below a rig object that
			// contains an Overlay.
			Overlay overlay = mainCameraTransform.parent.parent.GetComponentInChildren<Overlay>();
			GameObject gObject = overlay.gameObject;
			if(gObject){
				Destroy(gObject);
			}
		}
	}

	void OnTriggerExit2D(Collider2D collider){
		if(collider.tag == "Player"){
			// With alwaysTrigger false, leaving the trigger re-arms it. With alwaysTrigger true,
			// leaving sets the flag and Execute stays blocked.
			triggerEntered = !alwaysTrigger;
		}
	}

	void OnTriggerEnter2D(Collider2D collider){
		if(collider.tag == "Player"){ 
			Execute();
		}
	}

	void Update() {
		// Repeated every frame so that the references pick up a hero or camera that appears later.
		GetHeroController();
		GetMainCamera();

		if(lerpToCinematicHero) LerpToCinematicHero();
	}

	void LateUpdate() {
		// LateUpdate runs after every Update of the frame, so the distance check sees positions
		// after this frame's movement.
		if(mainCameraFollowingCinematic) MainCameraFollowingCinematic();
	}

	public void Execute(){
		if(!triggerEntered){

			switch(reactions){

			case Reactions.MakeKinematic:
				triggerEntered = true;
				MakeKinematic();
				break;

			case Reactions.Stop:
				triggerEntered = true;
				StopWalking();
				break;

			case Reactions.DontMove:
				triggerEntered = true;
				DontMove();
				break;

			case Reactions.Balance_Scared:
				triggerEntered = true;
				BalanceScared();
				break;

			case Reactions.SwitchToCinematic:
				triggerEntered = true;

				// Order matters. The hero is frozen and idled first, then StartLerpToCinematicHero
				// records its current position as the slide's start.
				MakeKinematic();
				GotoCinematicIdle();

				StartLerpToCinematicHero();
				ChangeCameraFollowGizmo();
				if(leapOfFaithCinematic){
					// Cached now because DisableLofH uses it once the slide finishes.
					lofHTransform = GameObject.FindGameObjectWithTag("lof_h").transform;
				}
				if(!leapOfFaithCinematic){
					EnableCinematicBlacks();
				}
				break;

			case Reactions.GoToSimpleCinematicCamera:
				triggerEntered = true;
				BlockHeroAndGoToIdle();
				CancelScramble();
				StartCoroutine(ActivateCinematicCameraIn(activationDelay));
				break;

			case Reactions.AfterFearBuildUp:
				triggerEntered = true;
				
				MakeKinematic();
				ChangeCameraFollowGizmo();
				CinematicHeroActive(true);
				// The coroutine is started on this component, so it stops if this object is
				// deactivated.
				StartCoroutine(heroController.DisableHero());
				ActivateCinematicAnimation();
				break;

			case Reactions.LoadChapter:
				DisableCinematicBlacks();
				triggerEntered = true;
				MakeKinematic();
				StartCoroutine(LoadChapter());
				break;

			case Reactions.ShowRestartMenu:
				triggerEntered = true;
				Menu.GoToRestartMenu(0.4f);
				break;

			case Reactions.GarnrFearBuildUp:
				triggerEntered = true;
				
				StopWalking();
				// BalanceScared is called by name two seconds later. It runs StopWalking again and
				// then sets the scared animator state.
				StartCoroutine(myClasses.Wait.CallMethod(2f, "BalanceScared", gameObject));
				DeactivateGoldenSonar();
				// Passes the first clip and volume from this object's Audio component to the menu
				// music.
				PassAudioClip(0);
				
				EnableCinematicBlacks();
				break;

			case Reactions.GoToCinematicIdle:
				triggerEntered = true;
				StopWalking();
				GotoCinematicIdle();
				// Faces direction 1 regardless of the flip and flipDirection settings.
				heroController.Flip(1f);
				break;

			case Reactions.SwitchToBossIntroCinematic:
				// This case leaves triggerEntered false and switches the reaction instead, so the
				// next Execute, for example the next entry of the player, runs the
				// GoToCinematicIdle case.
				reactions = Reactions.GoToCinematicIdle;
				ActivateCinematicAnimation();
				ChangeCameraFollowGizmo();
				CameraFollow.resetCamera = false;
				EnableCinematicBlacks();
				break;

			case Reactions.ScrambleTutPushLetter:
				EnableCinematicBlacks();
				triggerEntered = true;
				// The tutorial steps run only until the menu reports that the word scrambler
				// tutorial text has been shown.
				if(!Menu.wordScramblerTutButtonTextShownDone){
					StopWalking();
					GrabLetter();
					StartCoroutine(myClasses.Wait.CallMethod(0.3f, "ForceRunning", gameObject));
				}
				break;

			case Reactions.ScrambleTutStart:
				triggerEntered = true;
				if(!Menu.wordScramblerTutButtonTextShownDone){
					StopWalking();
					heroController.AllowMovement();
					DisableCinematicBlacks();
				}
				break;

			case Reactions.JustTriggerAnimation:
				triggerEntered = true;
				// A delay of 0 or below activates at once. For example, 1.5 waits one and a half
				// seconds first.
				if(activationDelay <= 0){
					ActivateCinematicAnimation();
				} else {
					StartCoroutine(ActivateCinematicAnimationIn(activationDelay));
				}
				break;
			}

			// Applies after whichever case ran, including the SwitchToBossIntroCinematic case.
			if(musicVolumeDown){
				Menu.MusicVolumeUp(false, Menu.normalFadeSpeed);
			}

			// Runs in addition to the case. For example, JustTriggerAnimation with
			// activateCinematicAnimationImidiatly set calls ActivateCinematicAnimation twice in
			// one Execute.
			if(activateCinematicAnimationImidiatly){
				ActivateCinematicAnimation();
			} else if (activateCinematicAnimationWithDelay){
				StartCoroutine(myClasses.Wait.CallMethod(activationDelay, "ActivateCinematicAnimation", gameObject));
			}
		}
	}

	/// <summary>
	/// This helper and the next two do nothing when no CinematicOverlayCamera instance exists.
	/// </summary>
	void EnableCinematicBlacksAtOnce(){
		if(CinematicOverlayCamera.GetInstance()){
			CinematicOverlayCamera.GetInstance().EnableCameraAtOnce();
		}
	}

	void EnableCinematicBlacks(){
		if(CinematicOverlayCamera.GetInstance()){
			CinematicOverlayCamera.GetInstance().EnableCamera();
		}
	}

	void DisableCinematicBlacks(){
		if(CinematicOverlayCamera.GetInstance()){
			CinematicOverlayCamera.GetInstance().DisableCamera();
		}
	}

	void GetHeroController(){
		if(!heroController){
			if(World.hero){
				heroController = World.hero.GetComponent<HeroController>();
			}
		}
	}

	/// <summary>
	/// disableMainCamera is applied only on the call that first caches the camera transform. Later
	/// calls leave the camera's enabled state alone.
	/// </summary>
	void GetMainCamera(){
		if(!mainCamera){
			mainCamera = Camera.main;
		}
		if(mainCamera){
			if(!mainCameraTransform){
				mainCameraTransform = mainCamera.transform;
				if(disableMainCamera){
					mainCamera.enabled = false;
				}
			}
		}
	}

	IEnumerator GetParallaxStuff(){
		yield return new WaitForEndOfFrame();

		// Walks a fixed path: the third child of this object, then the first child twice. The
		// hierarchy must keep that shape.
		BackgroundParallax.mainCamera 			= thisTransform.GetChild(2).GetChild(0).GetChild(0);
		BackgroundParallax.previousCamPos 		= BackgroundParallax.mainCamera.position;
		// Clearing this makes BackgroundParallax treat the new camera as a fresh starting point.
		BackgroundParallax.startParallaxDefined = false;
	}

	IEnumerator LoadChapter(){
		// chapterToLoad is one higher than the stored chapter number. For example, chapterToLoad 3
		// gives chapterNumber 2 and unlocks the Chapter1 achievement. Values other than 2, 3 and 4
		// unlock nothing.
		if(chapterToLoad - 1 == 1){
			TypomanAchievement.UnlockProloge();
		} else if(chapterToLoad - 1 == 2){
			TypomanAchievement.UnlockChapter1();
		} else if(chapterToLoad - 1 == 3){
			TypomanAchievement.UnlockChapter2();
		}
		yield return new WaitForSeconds(waitForLoad);
		Menu.startSegment = 0;
		Menu menu = Menu.Instance;
		Menu.chapterNumber = chapterToLoad - 1;
		Menu.segmentNumber = 0;
		menu.LoadEmptyScene();
	}

	void CinematicHeroActive(bool condition){
		if(cinematicHero){
			cinematicHero.gameObject.SetActive(condition);
			// Expects an AudioListener on cinematicHero. It is toggled together with the object.
			cinematicHero.GetComponent<AudioListener>().enabled = condition;
		}
	}
	void MakeKinematic(){
		// Looks up the hero controller first so that this works even before the first Update has
		// cached it.
		GetHeroController();
		heroController.GetComponent<Rigidbody2D>().isKinematic = isKinematic;
		heroController.ResetCinematicBools();
	}

	void GotoBalanceScared(){
		heroController.animator.SetTrigger("balance");
		heroController.animator.SetBool("scared", true);
	}

	void ForceRunning(){
		heroController.forceRunning = true;
		heroController.forceRunningDirection = 1;
		// Runs at 10% above normal speed. For example, a runningSpeed of 5 gives 5.5.
		heroController.forceRunningSpeed = heroController.runningSpeed*1.1f;
		heroController.SwitchFeetColliders(true, false);
	}

	void StopWalking(){
		// brakeSpeeds.x is the ground braking and brakeSpeeds.y the air braking.
		heroController.groundbrakeSpeed = brakeSpeeds.x;
		heroController.airBrakeSpeed = brakeSpeeds.y;
		heroController.forceRunning = false;
		heroController.brakeHeroSpeed = true;
		// Movement stays blocked unless releaseBlockMovement is set.
		heroController.blockMovent = !releaseBlockMovement;
		heroController.GetComponent<Rigidbody2D>().isKinematic = isKinematic;
		if(flip){
			heroController.Flip(flipDirection);
		}
	}

	void GrabLetter(){
		heroController.GoToPush(true);
	}

	void BalanceScared(){
		StopWalking();
		GotoBalanceScared();
	}

	void ReleaseBlockMovement(){
		heroController.blockMovent = releaseBlockMovement;
		heroController.brakeHeroSpeed = false;
		// Uses the inverse of the isKinematic field. For example, with isKinematic true the body
		// becomes non-kinematic.
		heroController.GetComponent<Rigidbody2D>().isKinematic = !isKinematic;
		heroController.animator.SetTrigger("forceIdle");
	}

	void DontMove(){
		if(CinematicOverlayCamera.GetInstance()){
			CinematicOverlayCamera.GetInstance().EnableCamera();
		}
		StopWalking();
		GotoCinematicIdle();
		triggerEntered = true;
		MakeKinematic();
		StartLerpToCinematicHero();
	}

	/// <summary>
	/// Spawns a fresh hero at heroInstantiationPosition and points the World and CameraFollow
	/// statics at it. The old hero is destroyed only after every reference has moved to the new
	/// one.
	/// </summary>
	void InstantiateHero(){		
		GameObject oldHero = World.hero;
		GameObject hero = Instantiate(heroPrefab, heroInstantiationPosition.position, Quaternion.identity);
		heroController = hero.GetComponent<HeroController>();
		World.myHeroController = heroController;
		World.myHeroEasterEggs = hero.GetComponent<HeroEasterEggs>();
		heroController.animator.SetTrigger("forceIdle");
		heroController.heroAssembling = false;
		heroController.isIntoxicated = heroIsintoxocated;
		World.heroIsIntoxicated = heroIsintoxocated;
		World.hero = hero;
		CameraFollow.hero = hero.transform;
		// The main camera's listener is turned off here.
		mainCamera.GetComponent<AudioListener>().enabled = false;
		if(oldHero){
			Destroy(oldHero);
		}
		if(HintSystem.Instance){
			HintSystem.Instance.OnInstantiateHero();
		}
	}
	void ResetMenuBools(){
		World.playingIntro = false;
	}

	/// <summary>
	/// Moves the main camera rig onto the cinematic camera's position and gives the paper overlay
	/// back to the rig's camera.
	/// </summary>
	void RepositionMainCamera(){
		if(CinematicOverlayCamera.GetInstance()){
			CinematicOverlayCamera.GetInstance().DisableCamera();
		}
		Transform oldCamParent = mainCameraTransform.parent.parent;
		if(!oldCamParent.gameObject.activeSelf){
			oldCamParent.gameObject.SetActive(true);
		}
		// Found before any reparenting, while paper_overlay is still under the cinematic camera's
		// parent.
		Transform paperOverlay = cinematicCameraTransform.parent.FindChild("paper_overlay");
		
		
		oldCamParent.position = cinematicCameraTransform.position;
		if(cinematicCamera){
			mainCamera.orthographicSize = cinematicCamera.orthographicSize;
		}

		
		// mainCamera is fetched again from the rig, so the size copied on the next line lands on
		// the rig's camera.
		mainCamera = oldCamParent.gameObject.GetComponentInChildren<Camera>();
		mainCamera.orthographicSize = cinematicCameraTransform.GetComponent<Camera>().orthographicSize;
		paperOverlay.GetComponent<Overlay>().myCamera = mainCamera;
		paperOverlay.parent = oldCamParent;

		
	}

	/// <summary>
	/// Deactivates the first N children by index after the end of the frame. For example, 2 hides
	/// children 0 and 1.
	/// </summary>
	IEnumerator DeactivateCinematicAssets(int deactivationChildCount){
		yield return new WaitForEndOfFrame();
		
		for(int child = 0; child < deactivationChildCount; child++){
			thisTransform.GetChild(child).gameObject.SetActive(false);
		}
	}
	void CrossFadeBaseMusic(int clipindex){
		GameObject baseAudioObject = GameObject.FindGameObjectWithTag("base_music");
		Audio baseAudio = baseAudioObject.GetComponent<Audio>();
		// Cross-fades to the given clip index over 2 seconds.
		baseAudio.CrossFadeMusicClips(clipindex, 2f);
		Menu.PlayMusicDeaf();
	}
	void AllowHeroMovement(){
		heroController.AllowMovement();
	}

	/// <summary>
	/// Undoes ChangeCameraFollowGizmo. The follow target goes back to resetCameraFollowTransform,
	/// or to the hero when that is unset, and speed factor 1 and dynamic zoom are restored.
	/// </summary>
	public void ResetCameraCinematics(){
		mainCamera.enabled =  true;
		cinematicCameraTransform.GetComponent<Camera>().enabled = false;
		BackgroundParallax.mainCamera = mainCameraTransform.parent;
		if(resetCameraFollowTransform == null){
			CameraFollow.hero = World.hero.transform;
		} else {
			CameraFollow.hero = resetCameraFollowTransform;
		}
		
		if(CameraFollow.cinematicSpeedFactor != 1){
			CameraFollow.cinematicSpeedFactor = 1;
		}
		if(mainCameraFollowingCinematic){
			mainCameraFollowingCinematic = false;
		}
		if(!CameraFollow.dynamicZoom){
			CameraFollow.dynamicZoom = true;
		}
	}

	/// <summary>
	/// Same camera reset as ResetCameraCinematics, but it also spawns a new hero and always follows
	/// the hero's transform.
	/// </summary>
	public void ResetIntroCinematics(){
		mainCamera.enabled =  true;
		InstantiateHero();
		ResetMenuBools();
		cinematicCameraTransform.GetComponent<Camera>().enabled = false;
		if(cinematicHero.GetComponent<AudioListener>()){
			cinematicHero.GetComponent<AudioListener>().enabled = false;
		}
		BackgroundParallax.mainCamera = mainCameraTransform.parent;
		if(CameraFollow.cinematicSpeedFactor != 1){
			CameraFollow.cinematicSpeedFactor = 1;
		}
		if(mainCameraFollowingCinematic){
			mainCameraFollowingCinematic = false;
		}
		if(!CameraFollow.dynamicZoom){
			CameraFollow.dynamicZoom = true;
		}
		// Must run after InstantiateHero, which sets World.myHeroController to the new hero.
		World.myHeroController.BlockHorizontalMovementForSeconds(true, 0.1f);
		if(CinematicOverlayCamera.GetInstance()){
			CinematicOverlayCamera.GetInstance().DisableCamera();
		}
	}

	void StartCinematicAnimationEvent(){
		if(CinematicOverlayCamera.GetInstance()){
			CinematicOverlayCamera.GetInstance().EnableCamera();
		}
	}

	void ResetIntroCinematicsWithDeactivationChildCount(int deactivationChildCount){
		ResetIntroCinematics();
		StartCoroutine(DeactivateCinematicAssets(deactivationChildCount));
	}

	/// <summary>
	/// Makes CameraFollow chase the cinematic camera with fixed zoom and starts the LateUpdate
	/// hand-over check.
	/// </summary>
	void ChangeCameraFollowGizmo(){
		CameraFollow.hero = cinematicCameraTransform;
		CameraFollow.dynamicZoom = false;
		CameraFollow.cinematicSpeedFactor = cinematicSpeedFactor;
		mainCameraFollowingCinematic = true;
	}

	void StartLerpToCinematicHero(){
		lerpToCinematicHero = true;
		lerpIndex = 0f;
		// Starts the slide from wherever the hero stands now and resets its progress to 0.
		lerpStartPosition = heroController.thisTransform.position;
	}

	void BlockHeroAndGoToIdle(){
		// Airborne heroes are left untouched here and in GotoCinematicIdle.
		if(heroController.heroIsgrounded){
			heroController.BlockMovementToIdle();
		}
	}

	void CancelScramble(){
		WordScrambler.EnableScramblerCanvas(false);
		WordScrambler.CancelScramble();
	}

	void GotoCinematicIdle(){
		if(heroController.heroIsgrounded){
			heroController.GoToCinematicIdle();
		}
	}

	IEnumerator ActivateCinematicCameraIn(float seconds){
		yield return new WaitForSeconds(seconds);
		if(CinematicOverlayCamera.GetInstance()){
			CinematicOverlayCamera.GetInstance().EnableCamera();
		}
		// Expects cinematicAnimator to be assigned. ActivateCinematicAnimation checks for null,
		// but this coroutine does not.
		cinematicAnimator.SetTrigger("activate");
		ChangeCameraFollowGizmo();
	}

	IEnumerator ActivateCinematicAnimationIn(float seconds){
		yield return new WaitForSeconds(seconds);
		ActivateCinematicAnimation();
	}
	
	void ActivateCinematicAnimation(){
		// Objects without a ReactToCinematic component are skipped.
		foreach (GameObject reactor in objectsReactingOnCinematic){
			ReactToCinematic reaction = reactor.GetComponent(typeof(ReactToCinematic)) as ReactToCinematic;
			if(reaction != null){
				reaction.OnStartCinematic();
			}
		}
		if(cinematicAnimator != null){
			cinematicAnimator.SetTrigger("activate");
		}
		
	}
	void PassPaperOverlay(){
		GameObject paperOverlay = GameObject.FindGameObjectWithTag("paper_overlay");
		// Reparents the tagged paper overlay under the cinematic camera's parent and makes it
		// render for that camera.
		paperOverlay.transform.parent = cinematicCamera.transform.parent;
		paperOverlay.GetComponent<Overlay>().myCamera = cinematicCamera;
	}

	void LerpToCinematicHero(){
		if(heroController.heroIsgrounded || lerpInAir){
			// Progress pauses while the hero is airborne unless lerpInAir is set. For example,
			// lerpSpeed 2 at 60 frames per second adds about 0.033 per frame and finishes after
			// about 30 frames.
			lerpIndex = Mathf.Clamp(lerpIndex + Time.deltaTime * lerpSpeed, 0, 1);
			heroController.thisTransform.position = Vector3.Lerp(lerpStartPosition, cinematicHero.position, lerpIndex);
			if(lerpIndex == 1){
				// At the end of the slide, the gameplay hero is replaced by cinematicHero and the
				// cinematic starts.
				CinematicHeroActive(true);
				StartCoroutine(heroController.DisableHero());
				if(leapOfFaithCinematic){
					// Deferred to the end of the frame by name.
					StartCoroutine(myClasses.Wait.CallMethodAtEndFrame("DisableLofH", gameObject));
				}
				ActivateCinematicAnimation();
				lerpToCinematicHero = false;
			}
		}
	}

	/// <summary>
	/// lofHTransform is set only by the SwitchToCinematic case with leapOfFaithCinematic. This
	/// method also needs a CinematicInputs component on this object.
	/// </summary>
	void DisableLofH(){
		lofHTransform.GetComponent<Animator>().enabled = false;
		LetterBehaviour lofH_Behaviour = lofHTransform.GetComponent<LetterBehaviour>();
		lofH_Behaviour.enableColliders = false;
		lofH_Behaviour.letterSprite.SetActive(false);
		lofH_Behaviour.enabled = false;
		GetComponent<CinematicInputs>().enableInputs = true;
	}

	void MainCameraFollowingCinematic(){
		// Copies the cinematic camera's size every frame until the hand-over.
		mainCamera.orthographicSize = cinematicCamera.orthographicSize;
		float distance = Vector2.Distance(mainCameraTransform.parent.parent.position, cinematicCameraTransform.position);
		// The hand-over waits until the rig is within 0.03 units in 2D. It is also held back while
		// Fisheye_C is enabled or doNotDisableMainCamera is set, and polling continues meanwhile.
		if(distance < 0.03f){
			if(!mainCameraTransform.GetComponent<Fisheye_C>().enabled && !doNotDisableMainCamera){
				PassPaperOverlay();
				mainCameraFollowingCinematic = false;
				cinematicCamera.enabled = true;
				mainCameraTransform.parent.parent.gameObject.SetActive(false);
				BackgroundParallax.mainCamera = cinematicCamera.transform;
			}
			// The jump is enabled once close enough, whether or not the hand-over happened.
			if(leapOfFaithCinematic && !GetComponent<CinematicInputs>().enableJump){
				GetComponent<CinematicInputs>().enableJump = true;
			}
		}
	}

	void DeactivateMenuLogo(){
		GameObject menuGameObject = GameObject.FindGameObjectWithTag("menu");
		Menu menu = menuGameObject.GetComponent<Menu>();
		menu.DeactivateLogo();
	}

	void InstantiateObjects(){
		// The two arrays are parallel: instantiationPositions needs at least as many entries as
		// instantiationObjects.
		for (int i = 0; i < instantiationObjects.Length; i++){
			// Each spawned object is registered in World.destroyOnDeathAdditionalGameObjects.
			World.destroyOnDeathAdditionalGameObjects.Add(Instantiate(instantiationObjects[i], instantiationPositions[i].position,Quaternion.identity));
		}
	}

	void StartStingEffect(){
		World.myHeroController.isIntoxicated = true;
		mainCamera.GetComponent<MainCamera>().StartStingEffect();
	}

	void EndStingEffect(){
		heroController.EndStingEffect();
	}

	void ChangeCinematicSpeedFactor(int speed){
		CameraFollow.cinematicSpeedFactor = speed;
	}

	void ChangeCameraZoomPoints(){
		// The x and y components hold the zoom for points A and B. Only the x positions of the two
		// points are used.
		CameraFollow.cameraZoom.x 		= zoomA;
		CameraFollow.cameraZoom.y 		= zoomB;
		CameraFollow.zoomPositions.x 	= zoomPointA.position.x;
		CameraFollow.zoomPositions.y 	= zoomPointB.position.x;
	}

	void PassAudioClip(int audioIndex){
		Audio myAudio = GetComponent<Audio>();
		Menu.PassNewMusicClip(myAudio.audioClips[audioIndex], myAudio.volumes[audioIndex]);
	}

	void DeactivateGoldenSonar(){
		// Disables the first CircleCollider2D found on this object or its children.
		GetComponentInChildren<CircleCollider2D>().enabled = false;
	}
}
