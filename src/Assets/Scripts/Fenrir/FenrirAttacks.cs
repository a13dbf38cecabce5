/*
 * Picks and runs the boss's attacks by setting animator triggers and bools through fenrirFight,
 * based on which of five horizontal Intervall zones holds the hero. AttackHero clears the five
 * hero_is_* bools and fires a left, middle or right attack trigger. HitHeroWithHand then sets the
 * bool for each zone that contains the hero. StartShockWave shakes the camera, lowers the ladder
 * and, if the hero is grounded, paralyses it in a coroutine.
 */
using UnityEngine;
using System.Collections;
using myClasses;

public class FenrirAttacks : RecurringEvent {
	private const int LIGHTNING = 5;

	public FenrirFight fenrirFight;

	public Transform fenrirHandLeft;
	public Transform fenrirHandRight;

	public Animator ladderAnimator;

	public Intervall left;
	public Intervall middleLeft;
	public Intervall middle;
	public Intervall middleRight;
	public Intervall right;

	public float paralizeTime;

	[HideInInspector]
	public bool executingHit = false;

	private HeroController heroController;
	
	/// <summary>
	/// Looks up World.hero's HeroController on first access and caches it for later calls.
	/// </summary>
	private HeroController HeroContr {
		get {
			if (heroController == null) {
				heroController = World.hero.GetComponent<HeroController>();
			}
			return heroController;
		}
	}

	private float FenrirHandLeftWidth {
		get { 
			return GetHandWidth(fenrirHandLeft);		
		}
	}
	
	private float FenrirHandRightWidth {
		get {
			return GetHandWidth(fenrirHandRight);		
		}
	}
	
	/// <summary>
	/// Width is the x distance between the first child Intervall's max and min points; for example,
	/// min at x 2 and max at x 5 gives 3.
	/// </summary>
	private float GetHandWidth(Transform hand) {
		var intervall = hand.GetComponentInChildren<Intervall>();

		return intervall.max.transform.position.x - intervall.min.transform.position.x;
	}

	private World world;
	private bool destroyLetter;

	private void Main() {
		world = GameObject.FindWithTag("world").GetComponent<World>();
		destroyLetter = true;
	}
	
	public void DestroyLetter() {
		AttackHero ();
	}

	public void OnBadWordWasDetected() {
		ExecuteLightAttack();
	}

	private void ExecuteLightAttack() {
		fenrirFight.SetFenrirTrigger("attackLightLeft");
		fenrirFight.SetFenrirTrigger("attackLightRight");
	}
	
	public void ExecuteSpawnsorDeactivationAttack() {
		fenrirFight.SetFenrirTrigger("playerNeededTooLongToCraftWord");
	}

	public void PullUpLadder() {
		ladderAnimator.SetBool("down", false);
	}
	
	public override void OnTriggerEvent (){
		AttackHero();
		TriggerNextRecurringEvent();
	}

	public void AttackHero() {
		executingHit = true;

		float heroPositionX = HeroContr.transform.position.x;
		
		// HitHeroWithHand only ever sets these bools true, so this reset is what stops zones from
		// an earlier hit carrying over.
		fenrirFight.SetFenrirBoolFalse("hero_is_left");
		fenrirFight.SetFenrirBoolFalse("hero_is_middle_left");
		fenrirFight.SetFenrirBoolFalse("hero_is_middle");
		fenrirFight.SetFenrirBoolFalse("hero_is_middle_right");
		fenrirFight.SetFenrirBoolFalse("hero_is_right");

		// The checks are independent, so overlapping zones can fire two triggers. A hero outside
		// every zone fires none, yet executingHit is still set.
		if (left.ContainsHorizontally(heroPositionX) || middleLeft.ContainsHorizontally(heroPositionX)) {
			fenrirFight.SetFenrirTrigger("attackLeft");
		}

		if (middle.ContainsHorizontally(heroPositionX)) {
			fenrirFight.SetFenrirTrigger("attackMiddle");
		}

		if (middleRight.ContainsHorizontally(heroPositionX) || right.ContainsHorizontally(heroPositionX)) {
			fenrirFight.SetFenrirTrigger("attackRight");
		}
	}

	public void HitHeroWithHand() {
		float heroPositionX = HeroContr.transform.position.x;
		
		if (left.ContainsHorizontally(heroPositionX)) {
			fenrirFight.SetFenrirBoolTrue("hero_is_left");
		}
		
		if (middleLeft.ContainsHorizontally(heroPositionX)) {
			fenrirFight.SetFenrirBoolTrue("hero_is_middle_left");
		}
		
		if (middle.ContainsHorizontally(heroPositionX)) {
			fenrirFight.SetFenrirBoolTrue("hero_is_middle");
		}
		
		if (middleRight.ContainsHorizontally(heroPositionX)) {
			fenrirFight.SetFenrirBoolTrue("hero_is_middle_right");
		}
		
		if (right.ContainsHorizontally(heroPositionX)) {
			fenrirFight.SetFenrirBoolTrue("hero_is_right");
		}
	}

	public void StartShockWave() {
		MainCamera.ShakeCamera(0.05f, 0.001f);

		ladderAnimator.SetBool("down", true);

		// The shake and ladder always happen; only a grounded hero is knocked out.
		if (HeroContr.heroIsgrounded) {
			StartCoroutine(ParalizeHero());
		}
	}

	private IEnumerator ParalizeHero() {
		HeroContr.BlockHorizontalMovement(true, true, false);
		
		HeroContr.animator.SetTrigger("knockOut");

		// Movement stays blocked through the wait and is released only by the delayed callback
		// after stand_up.
		yield return new WaitForSeconds(paralizeTime);
		
		HeroContr.animator.SetTrigger("stand_up");
		
		StartCoroutine(Wait.CallMethod(5, delegate {
			HeroContr.BlockHorizontalMovement(false, false, false);
		}));
	}

	/// <summary>
	/// Maps min to 0 and max to 1 with no clamping; for min 2 and max 6, l is 0.25 and offset is
	/// -0.5, so x 4 gives 0.5.
	/// </summary>
	private float InverseLerp(float min, float max, float x) {
		float l = 1 / (max - min);

		float offset = -min * l;

		return l * x + offset;
	}
}
