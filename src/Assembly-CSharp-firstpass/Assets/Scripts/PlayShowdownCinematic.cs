/*
 * Runs the cinematics around the Fenrir fight. ExecuteBeforeFight and ExecuteAfterFight both go
 * through Execute, which stops the fight's recurring events and hides the teleporter object. It
 * then turns the hero toward this object, starts the given cinematic trigger and slides that
 * cinematic's hero-reaction object to one shared destination. FinishIntro puts the main camera
 * group back at the hero and hands the paper overlay to the main camera. It also resets the
 * opening reaction, switches camera following off after two frame ends, and sets the fight zoom
 * from the screen aspect. It uses the camera group found by tag in Awake, so Awake must have run
 * first.
 */
using UnityEngine;
using myClasses;

public class PlayShowdownCinematic : MonoBehaviour {
	public FenrirFight fenrirFight;
	public CinematicTrigger startCinematicTrigger;
	public CinematicTrigger endCinematicTrigger;
	public HeroCinematicReactions startCinematicHeroReaction;
	public HeroCinematicReactions endCinematicHeroReaction;
	public Transform heroCinematicReactionsLerpDestination;
	public GameObject showdownCinematic;
	private GameObject mainCameraGroup;

	void Awake () {
		mainCameraGroup = GameObject.FindGameObjectWithTag("main_camera_group");
	}

	public void FinishIntro () {
		mainCameraGroup.transform.position = CameraFollow.hero.position;
		mainCameraGroup.SetActive(true);

		Transform paperOverlay = GameObject.FindGameObjectWithTag("paper_overlay").transform;
		StartCoroutine(CameraManager.PassPaperOverlay(paperOverlay, Camera.main));

		startCinematicHeroReaction.ResetIntroCinematics();
		startCinematicHeroReaction.gameObject.SetActive(false);
        
        // The nested end-of-frame waits postpone switching CameraFollow off by two frame ends, so
        // following is still on right after the camera group is reactivated.
        StartCoroutine(Wait.CallMethodAtEndFrame(() => {
            StartCoroutine(Wait.CallMethodAtEndFrame(() => {
                CameraFollow.on = false;
            }));
        }));

		// On 16:10 screens the camera also gets ZoomToInTime(30f, 10f) and the fight zoom is 30;
		// any other aspect gets 27 with no zoom call here.
		if(AspectUtility.IsAspect_16_10()) {
			CameraFollow.GetInstance().ZoomToInTime(30f, 10f);
			fenrirFight.cameraZoom = 30;
		} else {
			fenrirFight.cameraZoom = 27;
		}
	}

	public void ExecuteBeforeFight () {
		Execute(startCinematicTrigger, startCinematicHeroReaction);
	}

	public void ExecuteAfterFight () {
		fenrirFight.teleporterConfiguratorFenrirScript.EnableTeleporters(false);
		endCinematicHeroReaction.enabled = true;

		Execute(endCinematicTrigger, endCinematicHeroReaction);
	}

	/// <summary>
	/// Shared by both cinematics: fight activity and the teleporter object are shut off first, then
	/// the hero is aimed and the cinematic launched.
	/// </summary>
	void Execute (CinematicTrigger cinematicTrigger, HeroCinematicReactions heroCinematicsReaction) {
		fenrirFight.DeactivateRecurringEvents();

		fenrirFight.teleporterConfiguratorFenrirScript.gameObject.SetActive(false);

		// Get the HeroController
		HeroController heroController = World.hero.GetComponent<HeroController>();

		// Get the direction the hero should be facing to execute the cinematic
		int direction = (heroController.thisTransform.position.x < transform.position.x ? 1 : -1);

		// Flip him if necessary
		if ((heroController.facingRight && direction == -1) || (!heroController.facingRight && direction == 1)) {
			// Direction points from the hero toward this object, so hero x 3 and this x 10 gives
			// 1, and a hero facing left is flipped; equal x gives -1.
			heroController.Flip(direction);
		}

		// Set the running direction for this cinematic properly
		cinematicTrigger.runningDirection = direction;

		cinematicTrigger.forceRunning = true;

		// Execute the cinematic
		cinematicTrigger.Execute(heroController.gameObject);

		// The same destination serves both the start and the end reaction object.
		StartCoroutine(MyCoroutines.LerpToPosition(
			heroCinematicReactionsLerpDestination.position, 
			heroCinematicsReaction.gameObject, 
			25
			));

		// The showdown cinematic object is activated only while the fight phase is below 4, so
		// phases 3 and lower.
		if(fenrirFight.phase < 4) {
			showdownCinematic.SetActive(true);
		}
	}
}
