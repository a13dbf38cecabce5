/*
 * Drives the boss fight through the Phase setter. Each assignment stores the phase in World,
 * passes it to the Fenrir Animator and stops all recurring events. It then either ends the fight
 * (phase >= finalPhase) or restarts the events whose phases list contains the new phase. Start
 * sets up the spawnsor and resumes a memorized phase. Update reassigns the current phase when
 * World.hero becomes a different object. The other public methods are one-step commands to
 * animators, objects and the spawnsor.
 */
using UnityEngine;

// Director of the Fenrir boss fight: phases, recurring attack events, gates, tubes, death wave,
// the hero's spawnsor, Garmr and the Fenrir Animator.
public class FenrirFight : MonoBehaviour {

	public enum activeSpawnsorTypes { NONE, HERO }

	[HideInInspector]
	public activeSpawnsorTypes activeSpawnsorType;

	public Animator fenrirAnimator;
	public PlayShowdownCinematic playShowdownCinematic;
	public TeleporterConfigurator teleporterConfiguratorFenrirScript;

	// recurring events
	public FenrirAttacks fenrirSmashOrUndergroundAttack;
	public FenrirTriggerEvent fenrirAgroAttack;
	public PlayerCreatesWord playerCreatesWord;
	public SpawnsorDeactivationAttack fenrirDeactivateSpawnsorAttack;
	public FenrirTriggerEvent fenrirPlatformLightningAttack;
	public MonsterAttacks monsterAttacks;

	public GarmrController myGarmrController;

	public UseMachine spawnsor;
	public UseMachineConfiguration spawnsorConfiguration;

	public Animator[] gates;
	public Animator[] tubes;
	public Animator deathWave;
	public Animator lettersAnimator;
	public GameObject rightHandLightAttack;

	// reaching this phase ends the fight
	public int finalPhase = 4;

	[HideInInspector]
	public int phase = -1;
	[HideInInspector]
	public int lastPhase = -1;

	public float cameraZoom = 27;

	private GameObject hero;

	public int Phase {
		get {
			return phase;
		}
		// Assigning the same value again reruns every step, which is how Update restarts a phase
		// for a new hero.
		set {
			phase = value;
			hero = World.hero;
			World.MemorizePhase(phase);
			World.bossFightReached = true;
			fenrirAnimator.SetInteger("phase", phase);

			// Stopping first means events shared by the old and new phase start again with a fresh
			// interval.
			DeactivateRecurringEvents();

			if (phase >= finalPhase) {
				World.bossFightWon = true;
				playShowdownCinematic.ExecuteAfterFight();
			} else {
				foreach (RecurringEvent recurringEvent in RecurringEvents()) {
					if (recurringEvent.RecursInPhase(phase)) {
						recurringEvent.StartRecurringEvent();
					}
				}
			}
		}
	}

	void Start() {
		hero = World.hero;
		spawnsorConfiguration.ConfigureUseMachine(spawnsor);

		// a fight that is set up again goes on from its memorized phase
		if (World.GetMemorizedPhase() > -1) {
			// For example, a memorized phase of 2 gives lastPhase 1 and then re-enters phase 2.
			lastPhase = World.GetMemorizedPhase() - 1;
			Phase = World.GetMemorizedPhase();
		}
	}

	void Update() {
		// after a death the new hero meets the phase it died in
		if (World.hero && World.hero != hero) {
			hero = World.hero;

			// Only while the fight is running: -1 means it has not started, and finalPhase or
			// above means it is won.
			if (phase > -1 && phase < finalPhase) {
				CameraFollow.GetInstance().ZoomToInTime(cameraZoom, 1f);
				Phase = phase;
			}
		}
	}

	RecurringEvent[] RecurringEvents() {
		// A new array on each call; its order is the order in which events are stopped and
		// started.
		return new RecurringEvent[] {
			fenrirSmashOrUndergroundAttack, fenrirAgroAttack, playerCreatesWord,
			fenrirDeactivateSpawnsorAttack, fenrirPlatformLightningAttack, monsterAttacks
		};
	}

	public void DeactivateRecurringEvents() {
		foreach (RecurringEvent recurringEvent in RecurringEvents()) {
			recurringEvent.StopRecurringEvent();
		}
	}

	public void SetFenrirTrigger(string triggerName) {
		fenrirAnimator.SetTrigger(triggerName);
	}

	public void SetFenrirBoolTrue(string boolName) {
		fenrirAnimator.SetBool(boolName, true);
	}

	public void SetFenrirBoolFalse(string boolName) {
		fenrirAnimator.SetBool(boolName, false);
	}

	public void CloseGates() {
		foreach (Animator gate in gates) {
			gate.SetTrigger("close");
		}
	}

	public void OpenGates() {
		foreach (Animator gate in gates) {
			gate.SetTrigger("open");
		}
	}

	public void OpenTubes() {
		foreach (Animator tube in tubes) {
			tube.SetTrigger("open");
		}
	}

	public void StartDeathWave() {
		deathWave.SetTrigger("activate");
	}

	public void GoToLetterAnimation() {
		lettersAnimator.SetTrigger("activate");
	}

	public void ActivateRightHandForLightAttack() {
		rightHandLightAttack.SetActive(true);
	}

	public void DeactivateRightHandForLightAttack() {
		rightHandLightAttack.SetActive(false);
	}

	public void DeactivateSpawnsor() {
		spawnsor.ActivateSpawnsor(false, true);
		// Records that no spawnsor is active after it has been switched off.
		activeSpawnsorType = activeSpawnsorTypes.NONE;
	}

	public void ReconfigureUseMachine() {
		// The coroutine runs on this component, so it stops if this object is disabled or
		// destroyed.
		StartCoroutine(spawnsorConfiguration.ReconfigureUseMachine(spawnsor));
	}
}
