/*
 * Relays named events into the Fenrir boss fight: most methods forward to FenrirFight or one of
 * its attack objects, while others drive Animator triggers, cameras, the hero and scene loading.
 * The hero's HeroController is cached lazily from World.hero and shared by the hero-related
 * handlers. StartBossFight sets Phase to 0 and BeginNextPhase raises it; SwitchToCinematicFenrir
 * hands over to the cinematic camera and then shuts gameplay objects down. Some methods are called
 * by name string through Wait helpers, so renaming them breaks those calls.
 */
using UnityEngine;
using myClasses;

public class FenrirEvents : MonoBehaviour {
	/// <summary>
	/// Build index passed to Application.LoadLevel by LoadEpilogue.
	/// </summary>
	private const int EPILOGUE = 5;

	public FenrirFight fenrirFight;

	public Animator fenrirAnimator;
	
	private HeroController heroController;

	public Intervall leftIntervall;
	public Intervall rightIntervall;
		
	public Intervall undergroundIntervall;

	public Collider2D[] cliffHangerColliders;

	public Animator fenrirCinematic;
	
	public Camera cinematicCamera;
		
	public GameObject gamePlayFenrinr;

	public Transform newHeroSpawnPoint;
	
	public Animator ongineGate;


	/// <summary>
	/// Trigger names must match parameters on fenrirAnimator.
	/// </summary>
	private void GotoTunnelshockLeft() {
		fenrirAnimator.SetTrigger("tunnelshockLeft");
	}

	private void GotoTunnelshockRight() {
		fenrirAnimator.SetTrigger("tunnelshockRight");
	}

	private void SetHeroController() {

		// Looks up only while the cache is empty and a hero exists, so without a hero
		// heroController stays null.
		if (!heroController && World.hero) {
			heroController = World.hero.GetComponent<HeroController>();
		}
	}

	/// <summary>
	/// Each read refreshes the cache first, but can still return null, so callers test it.
	/// </summary>
	private HeroController LazyHeroController {
		get {
			SetHeroController();

			return heroController;
		}
	}

	private void PlayBossFightIntro() {
		fenrirFight.playShowdownCinematic.ExecuteBeforeFight();
	}
	
	private void StartBossFight() {
		fenrirFight.playShowdownCinematic.FinishIntro ();

		// The overlay camera is disabled only when an instance exists.
		fenrirFight.Phase = 0;

		if (CinematicOverlayCamera.GetInstance()) {
			CinematicOverlayCamera.GetInstance().DisableCamera();
		}
	}
	
	private void AttackExecutionHasStopped() {
		fenrirFight.fenrirSmashOrUndergroundAttack.executingHit = false;
	}
	
	private void ExecuteDeathWave() {
		fenrirFight.StartDeathWave();
	}
	
	private void GoToLetterAnimation() {
		fenrirFight.GoToLetterAnimation ();
	}
	
	private void OpenTubes() {
		fenrirFight.OpenTubes ();
	}

	private void CloseGates() {
		fenrirFight.CloseGates ();
	}
	
	private void OpenGates() {
		fenrirFight.OpenGates ();
	}
	
	private void HitHeroWithHand() {
		fenrirFight.fenrirSmashOrUndergroundAttack.HitHeroWithHand ();
	}
	
	private void ActivateRightHandForLightAttack() {
		fenrirFight.ActivateRightHandForLightAttack ();
	}
	
	private void DeactivateRightHandForLightAttack() {
		fenrirFight.DeactivateRightHandForLightAttack ();
	}

	private void TriggerMonsterCreation() {
		fenrirFight.monsterAttacks.TriggerMonsterCreation ();
	}

	private void SetNewSpawnPoint() {
		// Needs an object tagged start_point; only its position is moved to newHeroSpawnPoint.
		var startPoint = GameObject.FindGameObjectWithTag("start_point").transform;
		
		startPoint.position = newHeroSpawnPoint.position;
	}

	private void BeginNextPhase() {
		// Does nothing while heroDied is set, so a death never advances Phase or lastPhase.
		if (!HeroController.heroDied) {
			fenrirFight.Phase += 1;
			fenrirFight.lastPhase+=1;

			var letters = FindObjectsOfType<LetterBehaviour>();
			
			if (LazyHeroController) {
				LazyHeroController.DropLetter();
			}

			// Moves the spawn point only past phase 1, e.g. a memorized phase of 2 relocates it.
			if (World.GetMemorizedPhase() > 1) {
				SetNewSpawnPoint();
			}
		}
	}

	private void AttackLightningOnSpawnsorConsequences() {
		fenrirFight.DeactivateSpawnsor();
	}

	private void LoadEpilogue() {
		Application.LoadLevel(EPILOGUE);
	}

	private void CheckHeroPosition_RecurringEventIndex(int recurringEventIndex) {
		if (LazyHeroController) {
			var heroPosition = (Vector2) LazyHeroController.transform.position;
			
			// Only index 1 acts: if the hero's y lies in undergroundIntervall, the attack fires
			// and DeactivateRightHandForLightAttack is called by name 0.75 later; any other index
			// does nothing.
			switch (recurringEventIndex) {
			case 1:
				if (undergroundIntervall.ContainsVertically(heroPosition.y)) {
					fenrirFight.fenrirSmashOrUndergroundAttack.AttackHero();
					
					StartCoroutine(Wait.CallMethod(.75f, "DeactivateRightHandForLightAttack", gameObject));
				}
				
				break;
			default:
				break;
			}
		}
	}

	private void TriggerFenrirAgroAttack() {
		fenrirFight.fenrirAgroAttack.OnTriggerEvent ();
	}
	
	private void TriggerPlayerCreatesWords() {
		fenrirFight.playerCreatesWord.OnTriggerEvent ();  
	}

	private void TriggerFenrirDeactivatesSpawnsor() {
		fenrirFight.fenrirDeactivateSpawnsorAttack.OnTriggerEvent ();  
	}
	
	private void TriggerPlatformLighting() {
		fenrirFight.fenrirPlatformLightningAttack.OnTriggerEvent();
	}

	private void ForceHeroOfCliff(bool condition) {
		// Only when cliff hanging is being disabled is the hero forced off the cliff, with
		// argument 1.
		if (!condition) {
			SetHeroController ();
			StartCoroutine(heroController.ForceletgoOfCliffFor(1));
		}
	}

	private void EnableCliffHangers_BitCondition(int bitCondition) {
		// Only exactly 1 enables the colliders; 0 or any other value disables them all and forces
		// the hero off.
		bool condition = bitCondition == 1;

		foreach (var collider in cliffHangerColliders) {
			collider.enabled = condition;
		}

		ForceHeroOfCliff(condition);
	}
	
	private void DisableHero() {
		StartCoroutine(World.hero.GetComponent<HeroController>().DisableHero());
	}

	private void EndStingEffect() {
		SetHeroController ();

		if (heroController.isIntoxicated) {
			heroController.EndStingEffect ();
		}
	}
	
	/// <summary>
	/// Turns off the gameplay root, the CameraFollow object and the hero.
	/// </summary>
	private void DeactivateGamePlayStuff() {
		gamePlayFenrinr.SetActive(false);
		CameraFollow.thisTransform.gameObject.SetActive(false);
		World.hero.SetActive(false);
	}
	
	private void HideFightGarmr() {
		fenrirFight.myGarmrController.HideGarmr (true);
	}

	private void SwitchToCinematicFenrir() {
		
		fenrirCinematic.SetTrigger("activate");
		
		cinematicCamera.enabled = true;
		cinematicCamera.GetComponent<AudioListener>().enabled = true;
		
		StartCoroutine(CameraManager.PassPaperOverlay(GameObject.FindGameObjectWithTag("paper_overlay").transform, cinematicCamera));

		// Deactivation is deferred to frame end and called by name, after the cinematic camera and
		// its listener are on.
		StartCoroutine(Wait.CallMethodAtEndFrame("DeactivateGamePlayStuff", gameObject));

		if (CinematicOverlayCamera.GetInstance()) {
			CinematicOverlayCamera.GetInstance().EnableCamera();
		}
	}

	private void ReconfigureUseMachine(){
		fenrirFight.ReconfigureUseMachine();
	}
	
	private void BossMusicDown() {
		// Reads the phase field; the volume changes only from phase 3 on.
		if (fenrirFight.phase > 2) {
			Menu.MusicVolumeUp(false, 0.3f);
		}			
	}

	/// <summary>
	/// Public, unlike the other handlers, so other components can call it directly.
	/// </summary>
	public void CamShake() {
		MainCamera.ShakeCamera(0.05f, 0.001f);
	}
	
	private void CloseOngineGate() {
		ongineGate.SetTrigger("close");
	}

	private void CloseOngineGateNoAnimation() {
		// Uses the "closed" trigger instead of "close"; the gate's Animator decides what each one
		// plays.
		ongineGate.SetTrigger("closed");
	}
}
