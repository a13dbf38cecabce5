/*
 * Runs a letter press or feed machine in the level. Start caches components and starts a coroutine
 * that, one frame later, spawns hidden copies of each letter prefab; a feed machine then activates
 * once, while a press machine runs a three-stage state machine from Update. Until machineActive is
 * set (only in ActivatePressMachine), key presses choose the name shown on the machine; while the
 * letter stays in the press the name follows the keys unless the hero is near the box; once it is
 * out, the name follows whether the letter is gripped or lifted. Each name change sets the
 * animator's "open_close" bool, and animator events call back into the door and letter methods
 * here.
 */
using UnityEngine;
using System.Collections;

public class PressMachine : MonoBehaviour {

	/// <summary>
	/// Compared in Update and GetLetters: only "press_machine" runs the per-frame state machine,
	/// and only "feed_machine" activates itself after the letters spawn.
	/// </summary>
	public string machineType;		// "press_machine", "feed_machine"

	private Transform thisTransform;
	private Animator animator;
	private World worldScript;
	private bool machineActive;

	/// <summary>
	/// Each character picks a sprite from Menu.letterSprites for a door mark, and the first
	/// character also picks the letter copy through TheLetter.
	/// </summary>
	public string inputName;					// could be "sssrsr" or something like that
	/// <summary>
	/// Three key names set together by InputUsed: index 0 is shown at rest, index 1 while the
	/// letter is gripped, and index 0 or 2 while it is lifted.
	/// </summary>
	private string[] inputUsed;					// "space", "w", "s"
	private int[] inputToggleIndexes;
	private int inputToggleIndexesIndex;

	public GameObject[] theLetterPrefabs;		// array of letter prefabs which can be shown on a press mashine
	private GameObject[] theLetters;			// GameObjects of theLetterPrefabs
	public GameObject theLetter;				// the GameObject of the letter which should be pressed
	public Transform[] inputNameLetters;		// the marks which are switched off and on according to the inputNameLetters
	private bool heroIsInBox;
	public bool theLetterIsOutOfPress;
	private LetterBehaviour theLetterbehaviour;
	private bool letterLifted;


	void Start () {
		thisTransform = transform;
		animator = GetComponent<Animator>();
		worldScript = GameObject.FindGameObjectWithTag("world").GetComponent<World>();
		machineActive = false;
		theLetter = null;
		theLetterIsOutOfPress = false;
		heroIsInBox = false;
		letterLifted = false;
		
		inputUsed = new string[3];

		// The toggle index starts at 1, so the first lift shows inputUsed[2]. Each drop flips it
		// (1 becomes 0, 0 becomes 1), so later lifts switch between inputUsed[0] and inputUsed[2].
		inputToggleIndexes = new int[]{0, 2};
		inputToggleIndexesIndex = 1;


		StartCoroutine (GetLetters());
	}

	void Update () {
		if (machineType == "press_machine") PressMachineBehaviour();
	}




	void PressMachineBehaviour () {

		if (!machineActive) {			// state one and two of the press mashine  (go to 2)


			GetStartInputName();



		} else if (!theLetterIsOutOfPress) {		// state three of the press machine		(go to 3)

			CheckHeroDistanceToBox();

			if (!heroIsInBox) {
				CheckInputs();
			}

		} else {							// single press sprites
			PressSprites();


		}
	}

	IEnumerator GetLetters () {
		yield return new WaitForEndOfFrame();
	
		theLetters = new GameObject[theLetterPrefabs.Length];
		
		// this is done because the animation creates the objects showed after pressing
		for (int i = 0; i < theLetterPrefabs.Length; i++) {
			// move in on the x-position of the letter prefab
			Vector3 prefabLetterPosition = thisTransform.position;
			// Copies are placed 3 units apart, going left: with the machine at x = 10, copy 0 is
			// at 10 and copy 1 is at 7.
			prefabLetterPosition.x -= 3 * i;

			// create letter
			theLetters[i] = Instantiate (theLetterPrefabs[i], prefabLetterPosition, Quaternion.identity);
			World.additionalGameObjects.Add(theLetters[i]);

			// actual edit of letter
			Transform masterLetter = theLetters[i].GetComponent<LetterChilds>().masterLetter;
			// Kinematic, hidden and sorted back to -6, a stored copy neither falls nor shows until
			// DefineTheLetter picks it.
			masterLetter.GetComponent<Rigidbody2D>().isKinematic = true;
			masterLetter.transform.FindChild("letter_sprite").gameObject.SetActive(false);
			ChangeLettersLayerOrder(masterLetter, -6);

			// every letter is the child of the press machine until used
			theLetters[i].transform.parent = thisTransform.parent.parent;
		}
		
		// The feed machine is activated here because DefineTheLetter needs theLetters to be
		// filled.
		if (machineType == "feed_machine") ActivateFeedMachine();
	}

	public void ChangeLettersLayerOrder (Transform masterLetter, int layerOrder) {
		SpriteRenderer spriteRenderer = masterLetter.FindChild("letter_sprite").GetComponent<SpriteRenderer>();
		spriteRenderer.sortingOrder = layerOrder;
	}




	void CheckHeroDistanceToBox () {
		if (World.hero) {
			// The difference is signed, so any hero position left of the first mark counts as in
			// the box. If World.hero is null, heroIsInBox keeps its last value.
			if (World.hero.transform.position.x - inputNameLetters[0].position.x < 2) {
				heroIsInBox = true;
			} else {
				heroIsInBox = false;
			}
		}

	}

	void GetStartInputName () {	// state one and two until input name is set

		GetInputName();

		// Before any key sets inputUsed, index 0 is null and inputName keeps its inspector value.
		if (inputUsed[0] != null) inputName = inputUsed[0];

	}

	void InputUsed (string input1, string input2, string input3) {

		inputUsed[0] = input1;
		inputUsed[1] = input2;
		inputUsed[2] = input3;

	}

	void GetInputName () {					//		(also go to 3)

		// With none of the four horizontal keys held, the set is ("rt", "b", "b"). Keys 0–1 give
		// ("space", "w", "s") and keys 2–3 give ("space", "up", "down").
		if (MyInput.HorizontalKeyPressed("left") || MyInput.HorizontalKeyPressed("right")) {

			if (!Input.GetKey(MyInput.horizontalInputs[0]) && !Input.GetKey(MyInput.horizontalInputs[1]) &&
			    !Input.GetKey(MyInput.horizontalInputs[2]) && !Input.GetKey(MyInput.horizontalInputs[3])) {

				InputUsed ("rt", "b", "b");

			} else if (Input.GetKey(MyInput.horizontalInputs[0]) || Input.GetKey(MyInput.horizontalInputs[1])) {

				InputUsed ("space", "w", "s");

			} else if (Input.GetKey(MyInput.horizontalInputs[2]) || Input.GetKey(MyInput.horizontalInputs[3])) {

				InputUsed ("space", "up", "down");

			} 
		}

		if (MyInput.ActionKeyDown()) {

			if (!Input.GetKey(MyInput.actionKeys[0])) {

				InputUsed ("rt", "b", "b");

			} else if (Input.GetKey(MyInput.actionKeys[0])) {

				// A "b" pair left by the "rt" set becomes "up"/"down". So ("rt", "b", "b")
				// followed by this key gives ("space", "up", "down").
				if (inputUsed[1] == "b") {
					inputUsed[1] = "up";
					inputUsed[2] = "down";
				}

				InputUsed ("space", inputUsed[1], inputUsed[2]);
			}
		}
	}




	/// <summary>
	/// Sends every copy back to its spawn slot, kinematic and hidden, then places a fresh letter.
	/// The child is found by the name "01_letter", not through LetterChilds.
	/// </summary>
	void SwitchTheLetters () {
		for (int i = 0; i < theLetters.Length; i++) {
			Vector3 prefabLetterPosition = thisTransform.position;
			prefabLetterPosition.x -= 3 * i;

			theLetters[i].transform.position = prefabLetterPosition;

			Transform masterLetter = theLetters[i].transform.FindChild("01_letter");
			masterLetter.position = theLetters[i].transform.position;
			masterLetter.GetComponent<Rigidbody2D>().isKinematic = true;
			masterLetter.FindChild("letter_sprite").gameObject.SetActive(false);
		}

		DefineTheLetter ();
	}




	void CheckInputs () {

		GetInputName();



		if (inputUsed[0] != inputName) {
			ChangeInputName(inputUsed[0]);
		}
	}

	void PressSprites () {

		GetInputName ();

		// Gripped shows inputUsed[1]. On a new lift the door animates and the toggle entry is
		// shown. When neither holds, a letter that was just dropped animates and flips the toggle,
		// and inputUsed[0] is shown.
		if (theLetterbehaviour.letterGripped) {
			ChangeInputName(inputUsed[1]);

		} else if (theLetterbehaviour.letterLifted) {
			if (!letterLifted) {
				letterLifted = true;
				animator.SetBool("open_close", true);
				ChangeInputName(inputUsed[inputToggleIndexes[inputToggleIndexesIndex]]);
			} 
		} else {
			if (letterLifted) {
				letterLifted = false;
				animator.SetBool("open_close", true);
				inputToggleIndexesIndex = ++inputToggleIndexesIndex % 2;
			}
			ChangeInputName(inputUsed[0]);
		}

	}

	/// <summary>
	/// Only a real change animates. Clearing letterLifted lets the lift branch of PressSprites run
	/// again on the next frame.
	/// </summary>
	void ChangeInputName(string newInputName) {
		if (inputName != newInputName) {
			inputName = newInputName;
			animator.SetBool("open_close", true);
			letterLifted = false;
		}
	}

	/// <summary>
	/// Needs at least inputName.Length marks, and every character must be a key of
	/// Menu.letterSprites. A startInt of 1 leaves mark 0 unchanged.
	/// </summary>
	public void GetPressLetters (int startInt) {
		
		for (int i = startInt; i < inputName.Length; i++) {

			inputNameLetters[i].GetComponent<SpriteRenderer>().sprite = Menu.letterSprites[inputName.Substring(i, 1)];
		}
		
	}

	/// <summary>
	/// letterIndex is 1-based. For door 1 it shows the mark again if the letter is out; otherwise,
	/// unless the letter is gripped, it respawns the letter.
	/// </summary>
	public void GetPressLetter (int letterIndex) {

		SpriteRenderer inputNameLetter = inputNameLetters[letterIndex - 1].GetComponent<SpriteRenderer>();

		if (letterIndex == 1) {

			if (theLetterIsOutOfPress) {

				if (!inputNameLetter.enabled) {
					inputNameLetter.enabled = true;
				}

			} else if (!theLetterbehaviour.letterGripped) {
				SwitchTheLetters ();
			}
		}

		inputNameLetter.sprite = Menu.letterSprites[inputName.Substring(letterIndex - 1, 1)];

	}

	void DefineTheLetter () {

		// The first character picks the copy, which is moved onto the first mark, made dynamic,
		// marked "no_lift" and shown.
		theLetter = TheLetter(inputName.Substring(0, 1));
		theLetter.transform.position = inputNameLetters[0].position;

		Transform masterLetter = theLetter.GetComponent<LetterChilds>().masterLetter;
		
		masterLetter.GetComponent<Rigidbody2D>().isKinematic = false;
		theLetterbehaviour = masterLetter.GetComponent<LetterBehaviour>();

		theLetter.GetComponent<LetterChilds>().triggerLetter.GetComponent<Letter>().specialDescription = "no_lift";

		masterLetter.FindChild("letter_sprite").gameObject.SetActive(true);

	}

	void SetDoorsLayerWeight () {
		for (int i = 1; i < 6; i++) {
			animator.SetLayerWeight(i, 1f);
		}
	}

	/// <summary>
	/// Weights are set only for layers 1..wordLength, but all five "open_" triggers fire. For
	/// example, wordLength 3 weights layers 1–3 and triggers open_1 to open_5.
	/// </summary>
	void StartDoorSetup (int wordLength) {

		for (int i = 1; i < 6; i++) {
			if (i < wordLength + 1) {
				animator.SetLayerWeight(i, 1f);
			}
			animator.SetTrigger("open_" + i);
		}
	}

	void OpenDoors (int startDoor, int wordLength) {

		// The range is inclusive of wordLength: OpenDoors(2, 5) opens doors 2 to 5 whatever the
		// name length.
		for (int i = startDoor; i < wordLength + 1; i++) {
			animator.SetLayerWeight(i, 1f);
			animator.SetTrigger("open_" + i);
		}

	}

	void ActivatePressMachine () {
		DefineTheLetter();

		machineActive = true;
		GetPressLetters (1);
		StartDoorSetup(inputName.Length);
		animator.SetBool("activate", true);
	}

	void ActivateFeedMachine () {
		DefineTheLetter();
		GetPressLetters (1);
		animator.SetLayerWeight(1, 1f);
		OpenDoors(1, 1);
	}

	void OpenRead () {

		OpenDoors (2, 5);
	}

	/// <summary>
	/// Called as an animator event.
	/// </summary>
	void CloseLetterDoor () {	// animator event

		animator.SetBool("activate", false);

	}
	


	GameObject TheLetter (string letter) {
		GameObject currentLetter = null;

		// "s"/"d" map to copy 0 and "r"/"z" to copy 1. Any other letter logs and returns null.
		switch(letter) {
		case "s":
		case "d":
			currentLetter = theLetters[0];
			break;
			
		case "r":
		case "z":
			currentLetter = theLetters[1];
			break;
			
		default:
			Debug.Log("there is no letterPrefab " + letter + " in LetterPrefabSwitch");
			break;
		}
		
		return currentLetter;
	}

	void ResetOpenCloseBools () {
		
		animator.SetBool("open_close", false);
		
	}

	/// <summary>
	/// Doors are 1-based. For the name "sr", door 2 is shown (1 &lt; 2) and door 3 gets weight 0.
	/// </summary>
	void ChangeDoorLetters (int doorIndex) {

		if (doorIndex - 1 < inputName.Length) {
			animator.SetLayerWeight(doorIndex, 1f);
			GetPressLetter(doorIndex);
		} else {
			animator.SetLayerWeight(doorIndex, 0f);
		}
	}


}
