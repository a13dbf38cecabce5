/*
 * Reads input each frame and turns it into Rigidbody2D velocity and Animator parameters for the
 * hero: raycasts for ground and for letters beside or above it, walking, jumping, pushing,
 * pulling, lifting and throwing letters, cliff hanging, death by trigger tag, and entry into the
 * word scrambler and the display, both of which freeze Time.timeScale. Update runs the checks and
 * the scrambler and display drivers first, then gives control to one mode by priority. Static
 * flags share the hero's state with other scripts. Many public methods are called from outside,
 * and several flags here are only cleared, never set, so something else raises them.
 */
using UnityEngine;
using System.Collections;

// The hero's main script, on the hero root (with HeroEasterEggs, Rigidbody2D and the body collider).
// The child with the Animator carries HeroEvents; its animation events call back into this class.
public class HeroController : MonoBehaviour
{
	/// <summary>
	/// Static flags outlive the scene. Awake resets heroDied, heroIsScrambling and
	/// scrambleIsPossible for each new hero; heroIsUsingDisplay, inDisplayTrigger and displaySript
	/// are only read by this class.
	/// </summary>
	public static bool heroDied;
	public static bool heroIsUsingDisplay;
	public static bool heroIsScrambling;
	public static bool scrambleIsPossible;
	public static bool showingScrambleTutorial;
	public static bool inDisplayTrigger;
	public static Display displaySript;

	public Animator animator;
	public Transform thisTransform;
	public Rigidbody2D thisRigidBody;
	public BoxCollider2D bodyCollider;
	public Collider2D[] feetColliders;
	public AudioSource[] audioSources;
	public GameObject groundParticles;

	public Transform heroSprites;
	public Transform headSprite;
	public Transform heroBody;
	public Transform heroTorso;
	public Transform heroHead;

	/// <summary>
	/// Size x, size y, offset x and offset y of the body collider, captured in Awake before
	/// anything changes it.
	/// </summary>
	public Vector4 normalBodyColliderSize;
	public Vector2 bodyColliderCenter = new Vector2(0.35f, 1f);
	public Vector2 bodyColliderPushSize = new Vector2(1.5f, 2f);
	public float heroHalfWidth;
	public float heroHalfHeight;

	/// <summary>
	/// Speeds are in units per second: the final x velocity is horizontalMove, which lies in -1..1,
	/// times runningSpeed, or times pushingSpeed while a letter is pushed, pulled or carried.
	/// </summary>
	public float runningSpeed = 8f;
	public float pushingSpeed = 4f;
	public float forceRunningSpeed;
	public int forceRunningDirection = 1;
	public float jumpSpeed = 14f;
	/// <summary>
	/// acceleration is how far horizontalMove may move per second: with 8, going from standing to
	/// full input takes 1/8 s.
	/// </summary>
	public float acceleration = 8f;
	public float groundbrakeSpeed = 20f;
	public float airBrakeSpeed = 5f;
	/// <summary>
	/// The ground rays start 0.1 above the feet and are groundCheckDistance + 0.1 long, so they
	/// reach groundCheckDistance below the feet.
	/// </summary>
	public float groundCheckDistance = 0.2f;
	/// <summary>
	/// Pulling swaps letterHitDistance for letterHitPushDistance; letterHitNormalDistance keeps the
	/// Awake value so it can be put back.
	/// </summary>
	public float letterHitDistance = 0.3f;
	public float letterHitPushDistance = 0.5f;
	public float letterOnTopDistance = 2.5f;
	/// <summary>
	/// Forces go to AddForce with x multiplied by the facing direction. dropForceWithLetterHit has
	/// x 0, so a letter dropped next to another one gets no sideways push.
	/// </summary>
	public Vector2 throwForce = new Vector2(800f, 700f);
	public Vector2 dropForce = new Vector2(150f, 150f);
	public Vector2 dropForceWithLetterHit = new Vector2(0f, 150f);

	public SoundMaterial.SoundMaterials thisSoundMaterial = SoundMaterial.SoundMaterials.stone;

	public bool facingRight = true;
	public bool heroIsgrounded;
	public bool jump;
	public bool jumpOver;
	public bool blockMovent;
	public bool blockHorizontalMovement;
	public bool blockFeetColliderSwitch;
	public bool blockJump;
	public bool forceRunning;
	public bool brakeHeroSpeed;
	public bool heroAssembling;
	public bool isIntoxicated;
	public bool stinging;
	public bool firstBlowDone;
	public bool getOutOfLadder;
	public bool climbingDown;
	public bool cliffHanging;

	public bool pushLetter;
	public bool pullingLetter;
	public bool liftLetter;
	public bool lifting;
	public bool letterLifted;
	public bool throwing;
	public bool throwingAnimationRunning;
	public bool rightLetterHit;
	public bool leftLetterHit;
	public Transform liftedLetter;

	/// <summary>
	/// touchedLetter is the letter being pushed, pulled or about to be lifted; AttachLiftedLetter
	/// moves it over to liftedLetterBehaviour.
	/// </summary>
	private LetterBehaviour touchedLetter;
	private LetterBehaviour liftedLetterBehaviour;
	private float letterHitNormalDistance;
	private float horizontalMove;
	private float groundCheckOffset;
	private bool wasGrounded;
	/// <summary>
	/// Set by ConfigureHero; Update clears it, and the kinematic body with it, on the first frame
	/// heroAssembling is false.
	/// </summary>
	private bool kinematicUntilAssembled;
	private bool letGoOfCliff;
	private bool scramblerDeactivated;
	private bool helperShown;
	private bool helperForDisplay;
	/// <summary>
	/// Counts started scrambles and is handed to WordScrambler.ShowButtonX.
	/// </summary>
	private int scramblerUsedCount;
	private WordScrambler scrambler;
	/// <summary>
	/// True while this class has frozen time for the scrambler or the display; they stop the pause
	/// from being set up twice.
	/// </summary>
	private bool scramblePaused;
	private bool displayPaused;

	void Awake()
	{
		thisTransform = transform;
		thisRigidBody = GetComponent<Rigidbody2D>();
		// The fallbacks must come before bodyCollider.size is read below.
		if (!bodyCollider)
		{
			bodyCollider = GetComponent<BoxCollider2D>();
		}
		if (!animator)
		{
			animator = GetComponentInChildren<Animator>();
		}
		if (audioSources == null || audioSources.Length == 0)
		{
			audioSources = GetComponents<AudioSource>();
		}
		normalBodyColliderSize = new Vector4(bodyCollider.size.x, bodyCollider.size.y, bodyCollider.offset.x, bodyCollider.offset.y);
		heroHalfWidth = bodyCollider.size.x / 2f;
		heroHalfHeight = bodyCollider.size.y / 2f;
		letterHitNormalDistance = letterHitDistance;
		// Needs bodyCollider. Call it again if the collider's size or offset changes, or the
		// ground rays start at the old feet.
		GetGroundCheckPosition();
		animator.SetBool("complete_hero", true);

		heroDied = false;
		heroIsScrambling = false;
		scrambleIsPossible = false;
	}

	void Start()
	{
		scrambler = FindObjectOfType<WordScrambler>();
	}

	#region setup and assembly
	public void GetGroundCheckPosition()
	{
		// This is the bottom of the collider relative to the transform: offset.y 1 and size.y 2
		// give 0, the feet at the transform's height.
		groundCheckOffset = bodyCollider.offset.y - bodyCollider.size.y / 2f;
	}

	// a hero is complete unless it is configured for the World's stage (head only, head and body) by the intro
	public void ConfigureHero()
	{
		bool complete = World.completeHero;
		animator.SetBool("complete_hero", complete);
		animator.SetBool("head_body", World.bodyAndHead || World.headBodyAndFeet);
		animator.SetBool("head_body_feet", World.headBodyAndFeet);
		// An incomplete hero stays kinematic and cannot jump until the assembly ends. It may walk
		// only in the head, body and feet stage.
		if (!complete)
		{
			heroAssembling = true;
			animator.SetBool("heroAssembling", true);
			blockMovent = true;
			blockHorizontalMovement = !World.headBodyAndFeet;
			blockJump = true;
			kinematicUntilAssembled = true;
			thisRigidBody.isKinematic = true;
		}
	}

	// the head has reached its body: the assembly animation starts
	public void GetBody()
	{
		heroAssembling = true;
		World.bodyAndHead = true;
		animator.SetBool("heroAssembling", true);
		animator.SetTrigger("getBody");
	}

	public void HeroIsCompleted()
	{
		// Clearing heroAssembling lets Update make the body dynamic again on the next frame.
		// blockMovent is left as it is here.
		World.bodyAndHead = false;
		heroAssembling = false;
		blockJump = false;
		animator.SetBool("complete_hero", true);
	}
	#endregion

	void Update()
	{
		// The ground check runs first, so every later step this frame uses the fresh value.
		heroIsgrounded = GroundCheck();
		stinging = MainCamera.FearEffectActive();
		if (kinematicUntilAssembled && !heroAssembling)
		{
			kinematicUntilAssembled = false;
			thisRigidBody.isKinematic = false;
		}
		// liftLetter is only reset in this class. Once it is raised from outside while a letter is
		// touched and not yet lifted, the letter is attached here.
		if (liftLetter && !letterLifted && touchedLetter)
		{
			AttachLiftedLetter();
		}
		// This runs only on the landing frame, which clears the jump flags.
		if (heroIsgrounded && !wasGrounded)
		{
			jump = false;
			jumpOver = false;
		}
		wasGrounded = heroIsgrounded;
		animator.SetBool("grounded", heroIsgrounded);
		animator.SetFloat("verticalVelocity", thisRigidBody.velocity.y);

		// Both sides are checked every frame, even while control is blocked, because DropLetter
		// reads these results.
		rightLetterHit = FacingLetter(1) != null;
		leftLetterHit = FacingLetter(-1) != null;

		// These run before the early returns, so time can still be frozen or released while
		// movement is blocked.
		DriveDisplay();
		DriveScrambler();

		// climbingDown is a one-frame request. The colliders are turned back on, and the hero then
		// hangs on the cliff.
		if (climbingDown)
		{
			climbingDown = false;
			CollidersActive(true);
			HangOnCliff();
		}

		// Priority order: death, scrambling, display or menu stop everything, then cliff hanging,
		// then forced running, then braking, then blockMovent. Forced running wins over
		// blockMovent, so a hero that CinematicTrigger both blocks and force-runs keeps running.
		if (heroDied || heroIsScrambling || heroIsUsingDisplay || Menu.menuActive || Menu.menuWasActive)
		{
			return;
		}
		if (cliffHanging)
		{
			CliffInput();
			return;
		}
		if (forceRunning)
		{
			ForceRun();
			return;
		}
		if (brakeHeroSpeed)
		{
			BrakeSpeed();
			return;
		}
		if (blockMovent)
		{
			return;
		}
		// LetterInput comes first: a lift it starts sets lifting, which makes JumpInput refuse and
		// WalkInput use zero input in the same frame.
		LetterInput();
		JumpInput();
		WalkInput();
		FeetColliders();
	}

	void LateUpdate()
	{
		// LateUpdate runs after Update and after the Animator, so the carried letter is pinned to
		// the hero's final position for the frame.
		if (letterLifted && liftedLetterBehaviour)
		{
			liftedLetterBehaviour.thisTransform.position = LiftPosition();
		}
	}

	#region ground and letter checks
	bool GroundCheck()
	{
		Vector2 origin = (Vector2)thisTransform.position + new Vector2(bodyCollider.offset.x, groundCheckOffset + 0.1f);
		// There are three rays, at -0.9, 0 and +0.9 of the half width: a half width of 0.5 puts
		// them at -0.45, 0 and 0.45. The first solid hit ends the search and sets
		// thisSoundMaterial if the hit has a SoundMaterial. Triggers, the hero's own children and
		// the carried letter are ignored.
		for (int i = -1; i <= 1; i++)
		{
			Vector2 rayOrigin = origin + new Vector2(i * heroHalfWidth * 0.9f, 0f);
			foreach (RaycastHit2D hit in Physics2D.RaycastAll(rayOrigin, new Vector2(0f, -1f), groundCheckDistance + 0.1f, World.staticGroundLayer))
			{
				if (!hit.collider.isTrigger && !hit.transform.IsChildOf(thisTransform) && !LiftedLetterHit(hit.transform))
				{
					SoundMaterial soundMaterial = hit.collider.GetComponent<SoundMaterial>();
					if (soundMaterial)
					{
						thisSoundMaterial = soundMaterial.thisMaterial;
					}
					return true;
				}
			}
		}
		return false;
	}

	bool LiftedLetterHit(Transform hitTransform)
	{
		return liftedLetterBehaviour && hitTransform == liftedLetterBehaviour.thisTransform;
	}

	// the first letter beside the hero in the given direction, within letterHitDistance
	LetterBehaviour FacingLetter(int direction)
	{
		// The ray starts at the collider centre and is half width + letterHitDistance long, so it
		// reaches letterHitDistance past the body edge. Hits without a LetterBehaviour are
		// skipped, so a non-letter in between does not hide a letter behind it.
		Vector2 origin = (Vector2)thisTransform.position + new Vector2(bodyCollider.offset.x, bodyCollider.offset.y);
		foreach (RaycastHit2D hit in Physics2D.RaycastAll(origin, new Vector2(direction, 0f), heroHalfWidth + letterHitDistance, World.staticGroundLayer))
		{
			if (hit.transform.IsChildOf(thisTransform) || LiftedLetterHit(hit.transform))
			{
				continue;
			}
			LetterBehaviour letter = hit.transform.GetComponent<LetterBehaviour>();
			if (letter && !hit.collider.isTrigger)
			{
				return letter;
			}
		}
		return null;
	}

	int FacingDirection()
	{
		return facingRight ? 1 : -1;
	}

	public bool LetterHit()
	{
		return FacingLetter(FacingDirection()) != null;
	}

	// a letter above the hero's head (on top of a lifted letter)
	public bool LetterOnTopHit()
	{
		// The ray starts at the top of the collider and goes up letterOnTopDistance. Unlike
		// FacingLetter, trigger colliders are not excluded here.
		Vector2 origin = (Vector2)thisTransform.position + new Vector2(bodyCollider.offset.x, bodyCollider.offset.y + heroHalfHeight);
		foreach (RaycastHit2D hit in Physics2D.RaycastAll(origin, Vector2.up, letterOnTopDistance, World.staticGroundLayer))
		{
			if (!hit.transform.IsChildOf(thisTransform) && !LiftedLetterHit(hit.transform) && hit.transform.GetComponent<LetterBehaviour>())
			{
				return true;
			}
		}
		return false;
	}

	public bool IsInRangeOff(Vector2 point, Vector2 range)
	{
		// This is a box test that counts the edges: hero at (4.5, 0), point (3, 1), range (2, 2)
		// gives differences of 1.5 and 1, so true.
		Vector3 position = thisTransform.position;
		return Mathf.Abs(position.x - point.x) <= range.x && Mathf.Abs(position.y - point.y) <= range.y;
	}
	#endregion

	#region walking and jumping
	float HorizontalInput()
	{
		// Right is checked first, so right and left held together give 1. The stick counts only
		// past 0.7, so the result is -1, 0 or 1.
		if (MyInput.IsHorizontalInputPressedRight() || MyInput.HorizontalAxePressed("right", 0.7f))
		{
			return 1f;
		}
		if (MyInput.IsHorizontalInputPressedLeft() || MyInput.HorizontalAxePressed("left", 0.7f))
		{
			return -1f;
		}
		return 0f;
	}

	void WalkInput()
	{
		float input = (blockHorizontalMovement || lifting) ? 0f : HorizontalInput();
		// horizontalMove moves toward the input by at most acceleration × deltaTime: at 60 fps and
		// 8 that is 0.133 a frame, so it goes from 0 to 1 in 8 frames.
		horizontalMove = Mathf.Clamp(input, horizontalMove - Time.deltaTime * acceleration, horizontalMove + Time.deltaTime * acceleration);

		// There is no flip while pulling, so the hero keeps facing the letter while walking back.
		if (input != 0 && !pullingLetter && (input > 0) != facingRight)
		{
			Flip(input);
		}

		float speed = (pushLetter || pullingLetter || letterLifted) ? pushingSpeed : runningSpeed;
		Vector2 velocity = thisRigidBody.velocity;
		velocity.x = horizontalMove * speed;
		thisRigidBody.velocity = velocity;

		animator.SetFloat("WalkRunIndex", Mathf.Abs(horizontalMove));
		animator.SetFloat("walkIdleIndex", letterLifted ? Mathf.Abs(horizontalMove) : 0f);
		animator.SetFloat("pushWalkIndex", (pushLetter || pullingLetter) ? Mathf.Abs(horizontalMove) : 0f);

		// The word gets the hero's own x velocity, so the two move together.
		if (pushLetter || pullingLetter)
		{
			MoveTouchedWord(velocity.x);
		}
	}

	void JumpInput()
	{
		if (MyInput.JumpKeyDown() && heroIsgrounded && !blockJump && !lifting)
		{
			jump = true;
			Vector2 velocity = thisRigidBody.velocity;
			velocity.y = jumpSpeed;
			thisRigidBody.velocity = velocity;
			animator.SetTrigger("jump");
		}
	}

	void ForceRun()
	{
		// Forced running ignores input and acceleration: the hero faces forceRunningDirection and
		// moves at forceRunningSpeed at once.
		if ((forceRunningDirection > 0) != facingRight)
		{
			Flip(forceRunningDirection);
		}
		Vector2 velocity = thisRigidBody.velocity;
		velocity.x = forceRunningDirection * forceRunningSpeed;
		thisRigidBody.velocity = velocity;
		animator.SetFloat("WalkRunIndex", 1f);
		if (pushLetter)
		{
			MoveTouchedWord(velocity.x);
		}
	}

	void BrakeSpeed()
	{
		float brake = (heroIsgrounded ? groundbrakeSpeed : airBrakeSpeed) * Time.deltaTime;
		Vector2 velocity = thisRigidBody.velocity;
		// The Clamp moves x toward 0 by at most brake: at 8 with groundbrakeSpeed 20 and a 0.02 s
		// frame it becomes 7.6, and a speed smaller than brake becomes 0. horizontalMove is worked
		// back from velocity, 7.6 / 8 = 0.95, so the animation matches.
		velocity.x = Mathf.Clamp(0f, velocity.x - brake, velocity.x + brake);
		thisRigidBody.velocity = velocity;
		horizontalMove = velocity.x / runningSpeed;
		animator.SetFloat("WalkRunIndex", Mathf.Abs(horizontalMove));
	}

	public void Flip(float direction)
	{
		facingRight = direction > 0;
		Vector3 scale = heroSprites.localScale;
		// Only heroSprites is mirrored. The colliders on the root keep their offset.
		scale.x = Mathf.Abs(scale.x) * (facingRight ? 1 : -1);
		heroSprites.localScale = scale;
	}

	void FeetColliders()
	{
		// feetColliders[0] is the walking collider and [1] the standing one. They switch only when
		// the walk state differs from what is enabled, and only with at least two entries.
		if (!blockFeetColliderSwitch && feetColliders != null && feetColliders.Length > 1)
		{
			bool walking = horizontalMove != 0;
			if (feetColliders[0].enabled != walking)
			{
				SwitchFeetColliders(walking, !walking);
			}
		}
	}

	public void SwitchFeetColliders(bool walkingCollider, bool standingCollider)
	{
		if (feetColliders != null && feetColliders.Length > 1)
		{
			feetColliders[0].enabled = walkingCollider;
			feetColliders[1].enabled = standingCollider;
		}
	}

	// zeroes the horizontal movement; with resetAnimation the walk animation goes back to idle too
	public void CeroOutHorizontalMovement(bool resetAnimation)
	{
		horizontalMove = 0f;
		Vector2 velocity = thisRigidBody.velocity;
		velocity.x = 0f;
		thisRigidBody.velocity = velocity;
		if (resetAnimation)
		{
			animator.SetFloat("WalkRunIndex", 0f);
		}
	}

	public void ResetVelocity()
	{
		horizontalMove = 0f;
		thisRigidBody.velocity = Vector2.zero;
		animator.SetFloat("WalkRunIndex", 0f);
	}

	/// <summary>
	/// x is multiplied by the facing direction, so a positive horizontalVelocity moves the hero the
	/// way it faces. Horizontal movement and feet switching are blocked and jumping is left free.
	/// AllowMovement later clears blockMovent but not blockFeetColliderSwitch.
	/// </summary>
	public void KnockBack(float horizontalVelocity, float verticalVelocity)
	{
		firstBlowDone = true;
		BlockHorizontalMovement(true, true, false);
		blockMovent = true;
		thisRigidBody.velocity = new Vector2(horizontalVelocity * FacingDirection(), verticalVelocity);
		animator.SetTrigger("blow");
	}

	public void BalanceOut()
	{
		pushLetterBools(false);
		PullingBools(false);
		CeroOutHorizontalMovement(true);
		animator.SetTrigger("balance");
	}
	#endregion

	#region blocks
	public void BlockHorizontalMovement(bool horizontal, bool feetColliderSwitch, bool jumping)
	{
		blockHorizontalMovement = horizontal;
		blockFeetColliderSwitch = feetColliderSwitch;
		blockJump = jumping;
		if (horizontal)
		{
			CeroOutHorizontalMovement(true);
		}
	}

	public void BlockHorizontalMovementForSeconds(bool condition, float seconds)
	{
		StartCoroutine(BlockHorizontalMovementFor(condition, seconds));
	}

	/// <summary>
	/// The flag becomes condition and, after the wait, its opposite, not its earlier value.
	/// WaitForSeconds uses scaled time, so the wait stops while the scrambler or display has time
	/// at 0.
	/// </summary>
	IEnumerator BlockHorizontalMovementFor(bool condition, float seconds)
	{
		blockHorizontalMovement = condition;
		yield return new WaitForSeconds(seconds);
		blockHorizontalMovement = !condition;
	}

	/// <summary>
	/// This clears every movement block and the cinematic modes, but not blockFeetColliderSwitch or
	/// cliff hanging.
	/// </summary>
	public void AllowMovement()
	{
		blockMovent = false;
		blockHorizontalMovement = false;
		blockJump = false;
		brakeHeroSpeed = false;
		forceRunning = false;
		thisRigidBody.isKinematic = false;
	}

	public void BlockMovementToIdle()
	{
		blockMovent = true;
		CeroOutHorizontalMovement(true);
		animator.SetTrigger("forceIdle");
	}

	public void GoToCinematicIdle()
	{
		blockMovent = true;
		CeroOutHorizontalMovement(true);
		animator.SetTrigger("cinematicIdle");
	}

	public void ResetCinematicBools()
	{
		forceRunning = false;
		brakeHeroSpeed = false;
		animator.SetBool("scared", false);
	}

	public void CollidersActive(bool condition)
	{
		// This covers only Collider2D components on the root object itself, not those on its
		// children.
		foreach (Collider2D heroCollider in GetComponents<Collider2D>())
		{
			heroCollider.enabled = condition;
		}
	}

	public void DisableHeroSprites()
	{
		foreach (SpriteRenderer sprite in heroSprites.GetComponentsInChildren<SpriteRenderer>())
		{
			sprite.enabled = false;
		}
	}

	/// <summary>
	/// As an iterator it does nothing unless started with StartCoroutine. The object is deactivated
	/// only at the end of the frame, after velocity and kinematics are set.
	/// </summary>
	public IEnumerator DisableHero()
	{
		blockMovent = true;
		ResetVelocity();
		thisRigidBody.isKinematic = true;
		yield return new WaitForEndOfFrame();
		gameObject.SetActive(false);
	}

	public void EndStingEffect()
	{
		isIntoxicated = false;
		World.heroIsIntoxicated = false;
		Camera.main.GetComponent<MainCamera>().EndStingEffect();
	}
	#endregion

	#region letters: push, pull, lift, throw
	void LetterInput()
	{
		// A carried letter takes throw or lay-down input and nothing else. While lifting, all
		// letter input waits. Only a grounded hero can grab a letter, and absolute_fixed letters
		// cannot be moved.
		if (letterLifted)
		{
			if (MyInput.ThrowKeyDown() && !throwing)
			{
				throwing = true;
				animator.SetBool("throw", true);
			}
			else if (MyInput.LayDownKeyPressed() && heroIsgrounded)
			{
				animator.SetBool("layDown", true);
			}
			return;
		}
		if (lifting)
		{
			return;
		}

		LetterBehaviour facingLetter = heroIsgrounded ? FacingLetter(FacingDirection()) : null;
		bool movableLetter = facingLetter && !facingLetter.absoluteFixed;

		if (movableLetter && MyInput.LiftKeyPressed())
		{
			pushLetterBools(false);
			PullingBools(false);
			touchedLetter = facingLetter;
			lifting = true;
			CeroOutHorizontalMovement(true);
			animator.SetBool("lift", true);
			return;
		}

		// Pulling lasts as long as the action key is held. The first frame without it ends the
		// pull below.
		if (movableLetter && MyInput.ActionKeyPressed())
		{
			if (!pullingLetter)
			{
				pushLetterBools(false);
				touchedLetter = facingLetter;
				PullingBools(true);
			}
			return;
		}
		if (pullingLetter)
		{
			PullingBools(false);
		}

		float input = blockHorizontalMovement ? 0f : HorizontalInput();
		// Walking into the facing letter sets only the animator bool here. The pushLetter field
		// follows when pushLetterBools(true) is called, for example through GoToPush.
		bool walkingIntoLetter = movableLetter && input != 0 && (input > 0) == facingRight;
		if (walkingIntoLetter)
		{
			touchedLetter = facingLetter;
			World.letterBeingTouched = facingLetter.thisTransform;
			animator.SetBool("pushLetter", true);
		}
		else if (pushLetter || animator.GetBool("pushLetter"))
		{
			pushLetterBools(false);
		}
	}

	// moves the touched letter, with its whole word, along with the hero
	void MoveTouchedWord(float horizontalVelocity)
	{
		if (!touchedLetter)
		{
			return;
		}
		Letter letterScript = touchedLetter.letterScript;
		// A horizontalListIndex of -1 means the letter is in no horizontal word. Otherwise every
		// letter of that word in WordCraft.horizontalWordsLetters gets the velocity, so the word
		// moves as one.
		if (letterScript && letterScript.horizontalListIndex != -1)
		{
			foreach (Letter wordLetter in WordCraft.horizontalWordsLetters[letterScript.horizontalListIndex])
			{
				SetLetterVelocity(wordLetter.letterBehaviour, horizontalVelocity);
			}
		}
		else
		{
			SetLetterVelocity(touchedLetter, horizontalVelocity);
		}
	}

	void SetLetterVelocity(LetterBehaviour letter, float horizontalVelocity)
	{
		if (letter && letter.thisRigisbody2D && !letter.absoluteFixed)
		{
			// The letter is made dynamic before its velocity is written.
			letter.MakeDynamic();
			Vector2 velocity = letter.thisRigisbody2D.velocity;
			velocity.x = horizontalVelocity;
			letter.thisRigisbody2D.velocity = velocity;
		}
	}

	public void pushLetterBools(bool condition)
	{
		pushLetter = condition;
		animator.SetBool("pushLetter", condition);
		if (!condition)
		{
			letterHitDistance = letterHitNormalDistance;
			animator.SetFloat("pushWalkIndex", 0f);
			// Push and pull share touchedLetter, so ending one releases the letter only if the
			// other is not active.
			if (!pullingLetter)
			{
				ReleaseTouchedLetter();
			}
		}
		else if (touchedLetter)
		{
			World.letterBeingTouched = touchedLetter.thisTransform;
		}
	}

	public void PullingBools(bool condition)
	{
		pullingLetter = condition;
		animator.SetBool("pullLetter", condition);
		if (condition)
		{
			// The wider reach, 0.5 instead of 0.3, keeps the letter found while the hero walks
			// back from it.
			letterHitDistance = letterHitPushDistance;
			if (touchedLetter)
			{
				touchedLetter.letterGripped = true;
				World.letterBeingTouched = touchedLetter.thisTransform;
			}
		}
		else if (!pushLetter)
		{
			letterHitDistance = letterHitNormalDistance;
			ReleaseTouchedLetter();
		}
	}

	// grabs the letter in front of the hero and pushes it
	public void GoToPush(bool condition)
	{
		// With false, touchedLetter is kept so that pushLetterBools can release it. With true it
		// may become null if no letter is in front.
		touchedLetter = condition ? FacingLetter(FacingDirection()) : touchedLetter;
		pushLetterBools(condition);
	}

	void ReleaseTouchedLetter()
	{
		if (touchedLetter)
		{
			touchedLetter.letterGripped = false;
		}
		// The reference is kept while lifting, because Update needs it to attach the letter.
		if (!lifting && !letterLifted)
		{
			touchedLetter = null;
		}
		World.letterBeingTouched = null;
	}

	public void ClearLetter()
	{
		pushLetter = false;
		pullingLetter = false;
		animator.SetBool("pushLetter", false);
		animator.SetBool("pullLetter", false);
		ReleaseTouchedLetter();
		// Unlike ReleaseTouchedLetter, the reference is dropped even during a lift.
		touchedLetter = null;
	}

	Vector3 LiftPosition()
	{
		// Carried letter: collider offset.y 1, size.y 2 and a letter half height of 0.5 put its
		// centre 1 + 1 + 0.5 + 0.05 = 2.55 above the transform. Lay-down: with feet at 0 the
		// centre is at 3 × 0.5 + 0.05 = 1.55, and x is in front by half width + letter half width
		// + 0.1.
		float letterHalfHeight = liftedLetterBehaviour.halfscale.y;
		// the lay-down clip lowers the letter in front of the hero, a letter's height above the ground, for DropLetter
		if (animator.GetBool("layDown"))
		{
			float front = FacingDirection() * (heroHalfWidth + liftedLetterBehaviour.halfscale.x + 0.1f);
			return thisTransform.position + new Vector3(bodyCollider.offset.x + front, groundCheckOffset + letterHalfHeight * 3f + 0.05f, 0f);
		}
		return thisTransform.position + new Vector3(bodyCollider.offset.x, bodyCollider.offset.y + heroHalfHeight + letterHalfHeight + 0.05f, 0f);
	}

	// LiftLetter animation event: the hands hold the letter, it goes up with the hero
	void AttachLiftedLetter()
	{
		// The letter turns kinematic with its colliders off so it does not push the hero.
		// liftedLetter holds the letter's parent, and World.letterLifted holds the letter itself.
		liftedLetterBehaviour = touchedLetter;
		touchedLetter = null;
		liftedLetterBehaviour.MakeKinematic();
		liftedLetterBehaviour.thisRigisbody2D.velocity = Vector2.zero;
		liftedLetterBehaviour.enableColliders = false;
		liftedLetterBehaviour.CollidersEnabled(false);
		liftedLetterBehaviour.letterLifted = true;
		liftedLetterBehaviour.thisTransform.position = LiftPosition();
		liftedLetter = liftedLetterBehaviour.thisTransform.parent;
		World.letterLifted = liftedLetterBehaviour.thisTransform;
		World.letterBeingTouched = null;
		letterLifted = true;
		animator.SetBool("letterLifted", true);
	}

	public void ThrowLetter(Vector2 force, bool withColliders)
	{
		if (!liftedLetterBehaviour)
		{
			return;
		}
		LetterBehaviour letter = liftedLetterBehaviour;
		int direction = FacingDirection();
		letter.letterLifted = false;
		letter.enableColliders = true;
		letter.letterThrownNoColliders = !withColliders;
		letter.throwDirection = direction;
		letter.CollidersEnabled(withColliders);
		letter.MakeDynamic();
		// Velocity is zeroed before AddForce, so the throw does not depend on earlier motion. With
		// Vector2.zero the letter simply falls from where it is carried.
		letter.thisRigisbody2D.velocity = Vector2.zero;
		letter.thisRigisbody2D.AddForce(new Vector2(force.x * direction, force.y));
		ResetLiftLetter();
		ResetLiftedLetterBools();
	}

	public void DropLetter()
	{
		if (letterLifted)
		{
			// The force is chosen by whether a letter stands beside the hero on the facing side.
			// Without a carried letter this only ends a push or pull.
			bool letterBeside = facingRight ? rightLetterHit : leftLetterHit;
			ThrowLetter(letterBeside ? dropForceWithLetterHit : dropForce, true);
			throwing = false;
		}
		else
		{
			ClearLetter();
		}
	}

	public void ResetLiftLetter()
	{
		liftLetter = false;
		lifting = false;
		animator.SetBool("lift", false);
		animator.SetBool("layDown", false);
	}

	public void ResetLiftedLetterBools()
	{
		letterLifted = false;
		liftedLetter = null;
		liftedLetterBehaviour = null;
		World.letterLifted = null;
		animator.SetBool("letterLifted", false);
	}

	public void ResetThrowAnimation()
	{
		throwing = false;
		animator.SetBool("throw", false);
	}

	// the lifted letter gets its colliders back; unless it is kept, the hero lets go of it
	public IEnumerator ActivateLiftedLetterColliders(float seconds, bool keepLifted)
	{
		yield return new WaitForSeconds(seconds);
		// This uses scaled time. If the lift has not reached the attach step yet, touchedLetter is
		// used and the lift is cancelled instead of throwing.
		LetterBehaviour letter = liftedLetterBehaviour ? liftedLetterBehaviour : touchedLetter;
		if (letter)
		{
			letter.enableColliders = true;
			letter.CollidersEnabled(true);
			if (!keepLifted)
			{
				if (liftedLetterBehaviour)
				{
					ThrowLetter(Vector2.zero, true);
				}
				else
				{
					ResetLiftLetter();
					ClearLetter();
				}
			}
		}
	}
	#endregion

	#region cliff
	void HangOnCliff()
	{
		cliffHanging = true;
		// Zero velocity and a kinematic body hold the hero in place until LetGoOfCliff.
		thisRigidBody.velocity = Vector2.zero;
		thisRigidBody.isKinematic = true;
		animator.SetBool("cliffHanging", true);
	}

	void LetGoOfCliff()
	{
		cliffHanging = false;
		climbingDown = false;
		thisRigidBody.isKinematic = false;
		animator.SetBool("cliffHanging", false);
	}

	void CliffInput()
	{
		if (MyInput.JumpKeyDown())
		{
			LetGoOfCliff();
			thisRigidBody.velocity = new Vector2(0f, jumpSpeed);
			animator.SetTrigger("jump");
		}
		else if (MyInput.LayDownKeyPressed())
		{
			LetGoOfCliff();
		}
	}

	public IEnumerator ForceletgoOfCliffFor(float seconds)
	{
		// While letGoOfCliff is set, the "cliff" trigger cannot catch the hero. The wait uses
		// scaled time.
		letGoOfCliff = true;
		if (cliffHanging)
		{
			LetGoOfCliff();
		}
		yield return new WaitForSeconds(seconds);
		letGoOfCliff = false;
	}
	#endregion

	#region death
	void OnTriggerEnter2D(Collider2D other)
	{
		switch (other.tag)
		{
			// Death indices are spikes 0, trap 1, stone 2, lightning 3, fire 4, platform 5 (only
			// when grounded) and press 6, from PressDestroy.
			case "spikes_death": Die(0); break;
			case "trap_death": Die(1); break;
			case "stone_death": Die(2); break;
			case "lightning_death": Die(3); break;
			case "fire_death":
			case "firerun": Die(4); break;
			case "platform_death":
				if (heroIsgrounded) Die(5);
				break;
			case "cliff":
				// The cliff catches only an airborne hero that is falling or still, carries no
				// letter and is not already hanging.
				if (!letGoOfCliff && !heroIsgrounded && !letterLifted && !cliffHanging && thisRigidBody.velocity.y <= 0)
				{
					HangOnCliff();
				}
				break;
		}
	}

	void PressDestroy()
	{
		Die(6);
	}

	// the death animation ends with the HeroDied event, which tells World
	void Die(int deathIndex)
	{
		// heroDied makes Die run once until the next Awake resets it. A carried letter is let fall
		// with no force before push and pull are cleared.
		if (heroDied)
		{
			return;
		}
		heroDied = true;
		if (letterLifted)
		{
			ThrowLetter(Vector2.zero, true);
		}
		ClearLetter();
		blockMovent = true;
		ResetVelocity();
		animator.SetInteger("death_index", deathIndex);
		animator.SetTrigger("death");
	}

	public void PlayDeathChord(int index)
	{
		// Death sounds play on the third audio source, indexed into the AudioMixer arrays by
		// index.
		myClasses.Sound.ReplaceClipAndPlayAudio(audioSources[2], AudioMixer.staticHeroDeathAudio[index], AudioMixer.staticHerodeathVolume[index]);
	}

	public void checkGroundParticels(int foot)
	{
		if (!heroIsgrounded || !groundParticles)
		{
			return;
		}
		Vector3 feet = thisTransform.position + new Vector3(bodyCollider.offset.x, groundCheckOffset, 0f);
		float footDistance = heroHalfWidth / 2f;
		// foot 0 spawns at the left, 1 at the right and 2 at both, in world x and independent of
		// facing. The spots are half of heroHalfWidth from the feet centre, 0.25 for 0.5, and each
		// copy is destroyed after 2 s.
		if (foot == 0 || foot == 2)
		{
			Destroy(Instantiate(groundParticles, feet - new Vector3(footDistance, 0f, 0f), Quaternion.identity), 2f);
		}
		if (foot == 1 || foot == 2)
		{
			Destroy(Instantiate(groundParticles, feet + new Vector3(footDistance, 0f, 0f), Quaternion.identity), 2f);
		}
	}
	#endregion

	#region scrambler and display
	public void DeactivateScrambler()
	{
		scramblerDeactivated = true;
		scrambleIsPossible = false;
	}

	public void ReActivateScrambler()
	{
		scramblerDeactivated = false;
	}

	// the "X" helper above the hero; the display shows it for itself
	public void ShowXramblerHelper(bool show, bool forDisplay)
	{
		helperShown = show;
		// helperForDisplay is true only when the display asked for the helper. While it is set,
		// DriveScrambler does not switch the helper.
		helperForDisplay = show && forDisplay;
		if (scrambler)
		{
			WordScrambler.ShowButtonX(show, scramblerUsedCount);
		}
	}

	bool ScramblerAllowed()
	{
		return scrambler && !scramblerDeactivated && !heroIsUsingDisplay && !heroDied && heroIsgrounded && !blockMovent
			&& !letterLifted && !lifting && !heroAssembling && !cliffHanging && WordScrambler.scrambleLetterPrefabs != null;
	}

	void DriveScrambler()
	{
		if (heroIsScrambling)
		{
			// While time is frozen, the pass key applies the scramble, passing true only if the
			// content changed, and the deactivation key leaves without it. Both restore time.
			if (scramblePaused)
			{
				if (MyInput.PassScrambleKeyDown())
				{
					WordScrambler.SetupScramble(false, !WordScrambler.ScramblerContentNotChanged());
					ReleaseScramblePause();
				}
				else if (MyInput.ScrambleDeactivationDown())
				{
					WordScrambler.SetupScramble(false, false);
					ReleaseScramblePause();
				}
			}
			else if (!WordScrambler.mScramblerActive && !WordCraft.usingScrambler)
			{
				heroIsScrambling = false;
			}
			return;
		}

		bool possible = false;
		// Possibility is checked again every frame. The helper is switched only when the result
		// differs from what is shown, and not while the display trigger is entered.
		if (ScramblerAllowed() && !Menu.menuActive && !Menu.menuWasActive)
		{
			WordScrambler.CheckIfScramblerIsPossible(thisTransform, heroHalfWidth, heroHalfHeight, true);
			possible = WordScrambler.ScramblerConditionsMet();
		}
		scrambleIsPossible = possible;
		if (!helperForDisplay && !inDisplayTrigger && helperShown != possible && scrambler)
		{
			ShowXramblerHelper(possible, false);
		}

		if (scrambleIsPossible && MyInput.ScrambleActivationDown())
		{
			StartScramble();
		}
	}

	void StartScramble()
	{
		// The check runs again with false as its last argument before anything is committed.
		WordScrambler.CheckIfScramblerIsPossible(thisTransform, heroHalfWidth, heroHalfHeight, false);
		if (!WordScrambler.ScramblerConditionsMet())
		{
			return;
		}
		heroIsScrambling = true;
		WordCraft.usingScrambler = true;
		scramblerUsedCount++;
		pushLetterBools(false);
		PullingBools(false);
		ResetVelocity();
		ShowXramblerHelper(false, false);
		WordScrambler.InitializeScramble(true);
		WordScrambler.SetupScramble(true, false);
		StartCoroutine(PauseWhenZoomedIn());
	}

	// the scrambler zooms in on scaled time; once it is in, time stands still and the scrambler steps itself
	IEnumerator PauseWhenZoomedIn()
	{
		// This waits frame by frame until WordScrambler.scramble is true, giving up if the
		// scrambler turns off. It then waits 1 / scaleSpeed seconds, 0.5 s for 2, before freezing
		// time. UpdateOnPause runs on the scrambler's own object.
		while (!WordScrambler.scramble)
		{
			if (!WordScrambler.mScramblerActive)
			{
				yield break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(1f / scrambler.scaleSpeed);
		if (WordScrambler.mScramblerActive && heroIsScrambling)
		{
			scramblePaused = true;
			Time.timeScale = 0f;
			scrambler.StartCoroutine(scrambler.UpdateOnPause());
		}
	}

	void ReleaseScramblePause()
	{
		// Time goes back to 1 whatever it was before the pause.
		scramblePaused = false;
		Time.timeScale = 1f;
	}

	// Display.ActivateDisplayUse sets heroIsUsingDisplay; Display.CancelDisplayUse ends it and sets timeScale back
	void DriveDisplay()
	{
		// Time is frozen once, on the first frame the display is in use and displaySript is set.
		// When use ends, only the flag and the hero's horizontal movement are reset here.
		if (heroIsUsingDisplay && !displayPaused && displaySript)
		{
			displayPaused = true;
			Time.timeScale = 0f;
			Camera.main.GetComponent<MainCamera>().GoToTargetBlur();
			displaySript.StartCoroutine(displaySript.UpdateOnPause());
		}
		else if (!heroIsUsingDisplay && displayPaused)
		{
			displayPaused = false;
			CeroOutHorizontalMovement(true);
		}
	}
	#endregion
}
