/*
 * Drives an in-world letter display. When the player enters its trigger the display lights up, and
 * the scramble key then opens a display camera. There the player picks letters from a one- or
 * two-row grid and arranges them in a queue. The queue is kept twice: once as
 * useMachine.instantiationStrings and once as four parallel lists (plates, plate renderers, letter
 * renderers, animators), and every add, remove and swap updates the same index in all of them.
 * selectionIndex is shared by the grid and the queue, and its meaning depends on inQueueArray, so
 * each move between the two areas converts it. Closing or leaving the display restores the camera,
 * blur, menu and time scale through CancelDisplayUse.
 */
using myClasses;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExtensionMethodsNamespace;

public class Display : MonoBehaviour
{
	public Audio audioScript;
	public Animator gamePadAnimator;

	private Transform thisTransform;
	private bool displayOn;
	private Transform[] allowedLettersTransforms;
	private Animator[] allowedLettersAnimators;
	private Transform displayObjectsParent;
	/// <summary>
	/// Letters per grid row. Start sets it to 6, and it drives both the layout and up/down
	/// navigation.
	/// </summary>
	private int maxPerRow;
	private Touch touch;
	public UseMachine useMachine;
	[HideInInspector] private Animator[] displayLightsAnimator;
	[HideInInspector] private Animator[] gamePadDisplayLightsAnimator;
	[HideInInspector] private SpriteRenderer[] gamePadButtonsRenderers;
    
    public Transform firstDisplayLightPosition;
    public Vector2 instantiationDistance;

    /// <summary>
    /// Points into the grid arrays while inQueueArray is false and into the queue lists while it is
    /// true.
    /// </summary>
    private int selectionIndex;
    private bool triggerEntered;
    public float myColorIndex;

	public GameObject[] platePrefabs;

    public bool startReconfigurationAnimation;
    private Vector3 letterScale;
    private float lerpIndex;
    private int scaleDirection;

	private static bool runsOnNintendoPlatform;

    #region queue managment
    private HeroController myHeroController;
	private MainCamera mainCameraScript;
    /// <summary>
    /// Parallel to queueAnimators, queuePlateRenderers, letterRenderer and
    /// useMachine.instantiationStrings. Index 0 is the newest entry and is drawn rightmost.
    /// </summary>
    private List<Transform> queuePlates;
    private List<Animator> queueAnimators;
    private List<SpriteRenderer> queuePlateRenderers;
    private List<SpriteRenderer> letterRenderer;
    private Vector3 firstQueuePosition;
    private float queuePlatesSeparation;
    private bool inQueueArray;
    #endregion

    /// <summary>
    /// The last animator given the use trigger. UpdateOnPause keeps stepping it while time is
    /// stopped.
    /// </summary>
    private Animator mAnimatorInUse;

    /// <summary>
    /// Real time of the last queue swap. SwitchingLetters blocks further swaps and keyboard
    /// removals for 0.13 s after it.
    /// </summary>
    private float letterSwitchTime;

    public bool usingTimer;

    /// <summary>
    /// Serves as both the manual animator delta and the real-time wait between steps, so paused
    /// animations advance at about real speed. ScaleAllLetters also uses it when timeScale is 0.
    /// </summary>
    private float mUpdateOnPauseSpeed = 0.02f;

    public bool mDisplayIsWorking = true;
	// Use this for initialization
	private void Start()
	{
		thisTransform = transform;
		displayOn = false;
		maxPerRow = 6;
		touch = GetComponent<Touch>();
		useMachine = thisTransform.parent.GetComponent<UseMachine>();

		selectionIndex = 0;
		myColorIndex = 0;

		startReconfigurationAnimation = false;

		letterScale = Vector3.one;
		// lerpIndex 1 with scaleDirection -1 makes the first reconfiguration shrink the letters
		// before growing them back.
		lerpIndex = 1.0f;
		scaleDirection = -1;

		mainCameraScript = Camera.main.GetComponent<MainCamera>();

        InitiateQueArrays();
        firstQueuePosition = new Vector3(4.54f, -1, 1);
        queuePlatesSeparation = 1.3f;
        inQueueArray = false;

        letterSwitchTime = 0.0f;
	}

    public void SetDisplayIsWorking(bool _condition) { mDisplayIsWorking = _condition; }

    public bool GetDisplayIsWorking() { return mDisplayIsWorking; }

	#region queue managment
	private void InitiateQueArrays()
	{
		queuePlates = new List<Transform>();
        queueAnimators = new List<Animator>();
        queuePlateRenderers = new List<SpriteRenderer>();
        letterRenderer = new List<SpriteRenderer>();
	}
	#endregion

    /// <summary>
    /// Coroutine that steps the display's animators by hand every 0.02 s of real time, so they keep
    /// moving while Time.timeScale is 0. It ends after a step in which
    /// HeroController.heroIsUsingDisplay is false. queueAnimators and queuePlates are read with the
    /// same index, so the two lists must have equal length.
    /// </summary>
    public IEnumerator UpdateOnPause()
	{
        while (true)
        {
			if (queueAnimators != null) {
				for (int i = 0; i < queueAnimators.Count; i++) {
					queueAnimators[i].Update(mUpdateOnPauseSpeed);
					// Each queue plate carries a WsLetter, whose position lerp is advanced by the
					// same fixed step.
					queuePlates[i].GetComponent<WsLetter>().LerpLetters(mUpdateOnPauseSpeed);
				}
			}

			if (displayLightsAnimator != null) {
				for (int i = 0; i < displayLightsAnimator.Length; i++) {
					displayLightsAnimator[i].Update(mUpdateOnPauseSpeed);
				}
			}

			if (gamePadDisplayLightsAnimator != null) {
				for (int i = 0; i < gamePadDisplayLightsAnimator.Length; i++) {
					gamePadDisplayLightsAnimator[i].Update(mUpdateOnPauseSpeed);
				}
			}

			if (allowedLettersAnimators != null) {
				for (int i = 0; i < allowedLettersAnimators.Length; i++) {
					allowedLettersAnimators[i].Update(mUpdateOnPauseSpeed);
				}
			}

			if (mAnimatorInUse != null) {
				mAnimatorInUse.Update(mUpdateOnPauseSpeed);
			}

			MyInput.SetInputTime(mUpdateOnPauseSpeed);

			yield return StartCoroutine(WaitForSeconds(mUpdateOnPauseSpeed));

			if (HeroController.heroIsUsingDisplay == false)
				break;
		}
        yield break;
    }

	/// <summary>
	/// Waits on realtimeSinceStartup rather than scaled time, so it still finishes when
	/// Time.timeScale is 0. It returns without yielding when _time is zero or less.
	/// </summary>
	public IEnumerator WaitForSeconds(float _time) {
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + _time){ yield return null; }
	}

	#region OnTrigger
	private void OnTriggerEnter2D(Collider2D mycollider)
	{
		// Opens only on a first entry, while the machine is active, the display works and the hero
		// is not scrambling. triggerEntered blocks re-entry until the exit.
		if (mycollider.tag == "Player" && triggerEntered == false && useMachine.machineActive && mDisplayIsWorking
			&& !HeroController.heroIsScrambling && useMachine.machineActive) {
			ActivateDisplay(true, "0-0");
		}
	}

	private void OnTriggerExit2D(Collider2D mycollider)
	{
		// Exit turns the display off, then tears down any open use session at the end of the
		// frame.
		if (mycollider.tag == "Player" && triggerEntered)
		{
			ActivateDisplay(false, string.Empty);
			StartCoroutine(CancelDisplayUse());
		}
	}

	public void Deactivate()
	{
		ActivateDisplay(false, string.Empty);
		StartCoroutine(CancelDisplayUse());
	}
	#endregion
	// Update is called once per frame
	private void Update()
	{
		// No display input is handled on a frame in which the menu was active.
		if (Menu.menuWasActive){	return; }

		if (displayOn) {
			// Opens a use session on the scramble key when no session is running. This key path is
			// skipped when RunsOnNintendoPlatform is true. The return keeps the same frame from
			// also treating the press as selection input.
			if (!HeroController.heroIsUsingDisplay && MyInput.ScrambleActivationDown() && !HeroController.scrambleIsPossible && 
				!PlatformIndependant.RunsOnNintendoPlatform() && !World.myHeroController.stinging && !HeroController.heroDied && mDisplayIsWorking){
			    ActivateDisplayUse(usingTimer);
			    return;
			}
			if (HeroController.heroIsUsingDisplay) {
				SelectLettersWithKeys();
				// Apply keeps the arranged queue. Cancel first rebuilds the queue saved by
				// SaveOriginalInstantiationStrings, then closes.
				if (!PlatformIndependant.RunsOnNintendoPlatform()) {
					if (MyInput.ApplySpawnsorKeyDown()) {
						StartCoroutine(CancelDisplayUse());
                    } else if (MyInput.CancelSpawnsorKeyDown()) {
                        ResetToOriginalSpawnsorSetup();
                        StartCoroutine(CancelDisplayUse());
                    }
				}
			}
            // Runs every frame while the display is on, but GoToQueueIsFull only acts when the
            // full state flips.
            if (SelectionQueueFull()) {
                GoToQueueIsFull(true);
            } else {
                GoToQueueIsFull(false);
            }
		}
        // The reconfiguration animation runs even while the display is off.
        if (startReconfigurationAnimation) {
            ScaleAllLetters();
        }
	}

	#region Display Animations
	private void PlayDisplayFeedBackSound(string audioIndexString)
	{
		audioScript.PlayAudio_Source_Audio(audioIndexString);
	}

	private void GamepadDisplaySpriteOn(bool condition)
	{
		gamePadAnimator.SetBool("on", condition);
	}
	#endregion
	//Use and Display manegment of variables
	#region Display Trigger functions
	private void GetHeroController()
	{
		if (myHeroController == null)
		{
            myHeroController = World.hero.GetComponent<HeroController>();
		}
	}

	/// <summary>
	/// Switches the display on or off. The guarded body runs only on a real state change, so
	/// repeating the same value only refreshes the hint system. Turning the display off also clears
	/// heroIsUsingDisplay, which ends UpdateOnPause after its current step.
	/// </summary>
	public void ActivateDisplay(bool condition, string audioIndexString)
	{
		if (displayOn != condition)
		{
			triggerEntered = condition;
			displayOn = condition;
			HeroController.inDisplayTrigger = condition;
			GetHeroController();
            if (mDisplayIsWorking) {
                myHeroController.ShowXramblerHelper(condition, true);
            }
			if (HeroController.displaySript != this)
			{
				// Makes the static HeroController.displaySript point at whichever display was
				// switched last.
				HeroController.displaySript = this;
			}
			if (condition)
			{
				PlayDisplayFeedBackSound(audioIndexString);
                // Every fresh activation starts selection in the letter grid.
                inQueueArray = false;
			}
			else {  HeroController.heroIsUsingDisplay = false; }

			GamepadDisplaySpriteOn(condition);

			useMachine.ActivateDisplayLight(condition);
		}

			// Runs on every call: hints are disabled while the display is on and enabled
			// otherwise.
			HintSystem hintSystem;
			hintSystem = HintSystem.Instance;
			if (hintSystem != null)
			{
				if (displayOn == true)
					hintSystem.DisableHintSystem();
				else
					hintSystem.EnableHintSystem();
			}
	}
	#endregion
	//Position and Configuration of display environment
	#region Display Set up functions
	private void PositionLetters()
	{
		// Lays the grid out left to right from x -3.92 in steps of 1.57. With more than maxPerRow
		// letters, items from maxPerRow on move to the lower row at y 1.39 and restart at column
		// 0. Example with 8 letters: item 7 gets index 7 - 6 + 0 = 1, so x = -3.92 + 1.57 = -2.35
		// and y = 1.39. maxClampedIndex is set only when i is 0, so it stays 0.
		float y1 = 3.1f;
		float y2 = 1.39f;
		float letterWidth = 1.57f;
		float index = 0;
        Vector3 firstPosition =  new Vector3(-3.92f, y1, 1);
		float maxClampedY = firstPosition.y;
		float maxClampedIndex = 0;
		for (int i = 0; i < allowedLettersTransforms.Length; i++)
		{
			index = i;
			if (allowedLettersTransforms.Length > maxPerRow)
			{
				if (i < maxPerRow && i == 0)
				{
					maxClampedIndex = index;
				}
				if (i >= maxPerRow)
				{
					firstPosition.y = y2;
					index = index - maxPerRow + maxClampedIndex;
				}
			}
			allowedLettersTransforms[i].localPosition = new Vector3(firstPosition.x + index * letterWidth, firstPosition.y, firstPosition.z);
		}
	}
	/// <summary>
	/// Creates an empty parent at the display camera, under this object. Every letter and queue
	/// plate made by NewPlate afterwards goes under it, and DeleteLetters destroys it along with
	/// all of them.
	/// </summary>
	private void CreateObjectsParent()
	{
		GameObject signLetters = new GameObject();
		displayObjectsParent = signLetters.transform;
		displayObjectsParent.parent = thisTransform;
		displayObjectsParent.position = DisplayCamera.displayCameraTransform.position;
		signLetters.name = "display_letters";
	}
    /// <summary>
    /// Instantiates the letter prefab for newLetter and a plate from platePrefab at the display
    /// camera. It halves the letter's scale and parents the plate three levels down inside the
    /// letter, so the plate follows the letter's animated child. The plate comes back through the
    /// ref argument and the letter transform is returned.
    /// </summary>
    private Transform NewPlate(string newLetter, ref GameObject plate, GameObject platePrefab)
    {
		GameObject letter = Instantiate(WordScrambler.scrambleLetterPrefabs[newLetter], DisplayCamera.displayCameraTransform.position, Quaternion.identity);
		plate = Instantiate(platePrefab, DisplayCamera.displayCameraTransform.position, Quaternion.identity);
		Transform letterTransform = letter.transform;
		Transform plateTransform = plate.transform;
		float scale = 0.5f;
		letterTransform.localScale = new Vector3(scale, scale, scale);
		plateTransform.parent = letterTransform.GetChild(0).GetChild(0).GetChild(0);
		letterTransform.parent = displayObjectsParent;
        return letterTransform;
    }
	/// <summary>
	/// Builds the letter grid: one letter with a platePrefabs[0] plate per string, stored in arrays
	/// indexed like allowedLetters, then laid out. Each call creates a new parent, and earlier
	/// parents are not removed here.
	/// </summary>
	public void GetLetters(string[] allowedLetters)
	{
		List<Transform> allowedLetterTransformsList = new List<Transform>();
		CreateObjectsParent();
		allowedLettersAnimators = new Animator[allowedLetters.Length];
		gamePadButtonsRenderers = new SpriteRenderer[allowedLetters.Length];
		for (int i = 0; i < allowedLetters.Length; i++)
		{
            GameObject plate = null;
            Transform letterTransform = NewPlate(allowedLetters[i], ref plate, platePrefabs[0]);
            // Kept so GoToQueueIsFull can dim this letter's plate.
            gamePadButtonsRenderers[i] = plate.GetComponent<SpriteRenderer>();
			allowedLetterTransformsList.Add(letterTransform);
			allowedLettersAnimators[i] = letterTransform.GetChild(0).GetComponent<Animator>();
			allowedLettersAnimators[i].SetBool("use_machine_letter", true);
			allowedLettersAnimators[i].SetBool("wsUpperArray", false);
		}
		allowedLettersTransforms = allowedLetterTransformsList.ToArray();
		PositionLetters();
	}

	public void DeleteLetters()
	{
		Destroy(displayObjectsParent.gameObject);
	}
    #endregion
	//Queue managment....
	#region Plates and letters queue
    private void SetQueueLettersPosition()
    {
        // Queue plates run right to left: entry i sits 1.3 units per index left of x 4.54, so
        // index 2 is at x 1.94.
        for (int i = 0; i < queuePlates.Count; i++)
        {
            queuePlates[i].localPosition = new Vector3(firstQueuePosition.x - queuePlatesSeparation * i, firstQueuePosition.y, firstQueuePosition.z);
        }
    }
    public void AddLetterToQueue(string newLetter)
    {
		// Inserts at the front of the machine list and the four parallel lists. The newest letter
		// is drawn rightmost and every older one shifts one slot left.
		useMachine.AddToInstantiation(0, newLetter);
		useMachine.myQueuePlatesManager.SetPlates(useMachine.instantiationStrings.ToArray());

        GameObject plate = null;
        // Queue plates use platePrefabs[1], while grid letters use platePrefabs[0].
        queuePlates.Insert(0, NewPlate(newLetter, ref plate, platePrefabs[1]));
        queuePlateRenderers.Insert(0, plate.GetComponent<SpriteRenderer>());
        letterRenderer.Insert(0, queuePlates[0].GetComponentInChildren<SpriteRenderer>());
        queueAnimators.Insert(0, queuePlates[0].GetChild(0).GetComponent<Animator>());
        queueAnimators[0].SetBool("use_machine_letter", true);
        queueAnimators[0].SetBool("wsUpperArray", false);
        SetQueueLettersPosition();
    }

    public void RemoveLetterFromCue(int queueIndex)
    {
		// Removes the same index from the machine list and all four parallel lists and destroys
		// the letter object. queueIndex must be valid for all of them.
		useMachine.RemoveFromInstantiation(queueIndex);

		useMachine.myQueuePlatesManager.SetPlates(useMachine.instantiationStrings.ToArray());

        Destroy(queuePlates[queueIndex].gameObject);
        queuePlates.RemoveAt(queueIndex);
        queuePlateRenderers.RemoveAt(queueIndex);
        letterRenderer.RemoveAt(queueIndex);
        queueAnimators.RemoveAt(queueIndex);
        SetQueueLettersPosition();
    }

    public void RemoveAllLettersFromCue()
    {
        // The count is read once because each removal shrinks the list. Removing index 0 that many
        // times empties it.
        int end = useMachine.instantiationStrings.Count;
        for (int i = 0; i < end; i++)
        {
            RemoveLetterFromCue(0);
        }
    }

    private void AddLetterToQueue(Transform thisLetter, int animatorIndex)
    {
        // Unity appends "(Clone)" (7 characters) to instantiated object names, so Length - 8 takes
        // the last character of the prefab's name as the letter key.
        string newLetter = thisLetter.name.Substring(thisLetter.name.Length - 8, 1);
        // A negative animatorIndex plays the use trigger on the letter's own first-child animator
        // instead of a grid animator.
        if (animatorIndex < 0)
        {
            GotoUse(thisLetter.GetChild(0).GetComponent<Animator>());
        }
        else
        {
            GotoUse(allowedLettersAnimators[animatorIndex]);
        }
        AddLetterToQueue(newLetter);
    }
	public void ResetToOriginalSpawnsorSetup()
	{
		inQueueArray = false;
		RemoveAllLettersFromCue();
		// Letters are re-added in reverse because each add inserts at index 0. Originals A, B, C
		// are added as C, then B, then A, which gives A, B, C again.
		for (int i = useMachine.originalInstantiationStrings.Length - 1; i >= 0; i--)
		{
			AddLetterToQueue(useMachine.originalInstantiationStrings[i]);
		}
	}
	#endregion
	//Key to selected item animations
	#region Perform Selection functions
	private void PlayKeyPressedeySound()
	{
		audioScript.RandomizeAudio_Source_startIndex_endIndex("0-1-4");
	}
	private void GoToSelectedInAllowedLetters(bool condition)
	{
		if (allowedLettersAnimators[selectionIndex].GetBool("selected") != condition)
		{
			allowedLettersAnimators[selectionIndex].SetBool("selected", condition);
		}
	}
    private int IndexConversionToQueue()
    {
        // Maps a grid column to a queue slot, mirrored because the queue runs right to left.
        // Example: maxPerRow 6, letterSelectionCount 4 and selectionIndex 5 give 6 - 5 + 4 - 2 =
        // 3, clamped to the last queue slot. IndexConversionToAllowedLetters uses the same
        // formula, so going down and back up returns to the same column unless a clamp cut in.
        return Mathf.Clamp(maxPerRow - selectionIndex + useMachine.letterSelectionCount - 2, 0, queuePlates.Count - 1);
    }
	private void AllowedLettersSelection()
	{
		GoToSelectedInAllowedLetters(true);
		#region Perform left or right selection
		// The horizontal moves and the add form one chain, and the vertical moves are checked
		// separately, so both can happen on one frame. A letter is added only when neither
		// horizontal key is pressed and the queue has room.
		if (MyInput.DiferentialRightKeyDown() && selectionIndex < allowedLettersAnimators.Length - 1)
		{
			GoToSelectedInAllowedLetters(false);
			selectionIndex++;
		}
		else if (MyInput.DiferentialLeftKeyDown() && selectionIndex > 0)
		{
			GoToSelectedInAllowedLetters(false);
			selectionIndex--;
		}
        else if (!SelectionQueueFull() && MyInput.PassSpawnsorLetterDown())
        {
			AddLetterToQueue(allowedLettersTransforms[selectionIndex], selectionIndex);
			PlayKeyPressedeySound();
		}
		#endregion
		#region Perform vertical selection
		if (MyInput.DiferentialDownKeyDown())
		{
			// With two rows, down from the top row moves one row down, clamped to the last letter
			// when the lower row is shorter.
			if (allowedLettersTransforms.Length > maxPerRow && selectionIndex < maxPerRow)
			{
				GoToSelectedInAllowedLetters(false);
				selectionIndex = Mathf.Clamp(selectionIndex + maxPerRow, 0, allowedLettersAnimators.Length - 1);
			}
			else if ((allowedLettersTransforms.Length > maxPerRow && selectionIndex >= maxPerRow) ||
			         allowedLettersTransforms.Length <= maxPerRow)
			{
                // Down from the bottom row, or from a single row, enters the queue, but only when
                // the queue holds at least one plate.
                if (queuePlates.Count > 0)
                {
                    inQueueArray = true;
                    GoToSelectedInAllowedLetters(false);
					selectionIndex = IndexConversionToQueue();
                }
            }
		}
		else if (MyInput.DiferentialUpKeyDown() && selectionIndex >= maxPerRow)
		{
			GoToSelectedInAllowedLetters(false);
			selectionIndex -= maxPerRow;
		}
		#endregion
	}

	private int IndexConversionToAllowedLetters()
	{
		return Mathf.Clamp(useMachine.letterSelectionCount - selectionIndex + maxPerRow - 2, 0, allowedLettersAnimators.Length - 1);
	}

	private void SetPlateSpriteRenderers(int orderInlayer)
    {
        // The letter always draws one sorting order above its plate. A selected plate uses 1 and
        // an unselected one -1, so the selected plate draws over its neighbours.
        queuePlateRenderers[selectionIndex].sortingOrder = orderInlayer;
        letterRenderer[selectionIndex].sortingOrder = orderInlayer + 1;
    }

	private void GoToSelectedInQueue(bool condition)
	{
		if (queueAnimators[selectionIndex].GetBool("selected") != condition)
		{
			queueAnimators[selectionIndex].SetBool("selected", condition);
            SetPlateSpriteRenderers(condition? 1 : -1);
		}
	}

    private static void PassLerpValuesToLetter(WsLetter wsLetter, Vector3 startPosition, Vector3 endPosition)
    {
        wsLetter.startPosition = startPosition;
        wsLetter.endPosition = endPosition;
        wsLetter.lerpingLetter = true;
    }

    private void RepositionLetters(Transform movedLetter, Transform switchedLetter, int moveDirection)
    {
        // Swaps only the x positions of the two letters, keeping each one's y and z, and hands
        // both to WsLetter to lerp there.
        Vector3 endPositionMovedLetter = movedLetter.position;
        Vector3 endPositionSwitchedLetter = switchedLetter.position;
        endPositionMovedLetter.x = endPositionSwitchedLetter.x;
        endPositionSwitchedLetter.x = movedLetter.position.x;

        PassLerpValuesToLetter(movedLetter.GetComponent<WsLetter>(), movedLetter.position, endPositionMovedLetter);
        PassLerpValuesToLetter(switchedLetter.GetComponent<WsLetter>(), switchedLetter.position, endPositionSwitchedLetter);

    }

    private void SwitchLetters(int direction)
    {
        // Moves the selected entry one slot by direction in the machine list and all four parallel
        // lists, then animates the swap. After the remove and insert, queuePlates[selectionIndex]
        // is the displaced entry, so it is read before selectionIndex changes. Example: [A, B, C]
        // with selectionIndex 1 and direction -1 becomes [B, A, C], and the selection follows B to
        // index 0.
        letterSwitchTime = Time.realtimeSinceStartup;
        int moveTo = selectionIndex + direction;
        string instruction = useMachine.instantiationStrings[selectionIndex];
        Transform plate = queuePlates[selectionIndex];
        SpriteRenderer plateRen = queuePlateRenderers[selectionIndex];
        SpriteRenderer letterRen = letterRenderer[selectionIndex];
        Animator plateAnim = queueAnimators[selectionIndex];

        useMachine.RemoveFromInstantiation(selectionIndex);
        useMachine.AddToInstantiation(moveTo, instruction);

        queuePlates.RemoveAt(selectionIndex);
        queuePlates.Insert(moveTo, plate);
        queuePlateRenderers.RemoveAt(selectionIndex);
        queuePlateRenderers.Insert(moveTo, plateRen);
        letterRenderer.RemoveAt(selectionIndex);
        letterRenderer.Insert(moveTo, letterRen);
        queueAnimators.RemoveAt(selectionIndex);
        queueAnimators.Insert(moveTo, plateAnim);

		useMachine.myQueuePlatesManager.SetPlates(useMachine.instantiationStrings.ToArray());

        RepositionLetters(plate, queuePlates[selectionIndex], direction);

        selectionIndex += direction;
    }

    private void SwitchLettersInQueue()
	{
        if (!SwitchingLetters()){
			// Right moves toward index 0, which is drawn further right, and left moves toward
			// higher indices.
			if (MyInput.DiferentialRightKeyDown() && selectionIndex > 0)
			{
				SwitchLetters(-1);
			}
			else if (MyInput.DiferentialLeftKeyDown() && selectionIndex < queuePlates.Count - 1){
				SwitchLetters(1);
			}
        }
	}

	private void GoToGrabbedInQueueArray(bool condition)
	{
		string grabbedString  = "grabbed";
		if (queueAnimators[selectionIndex].GetBool(grabbedString) != condition)
		{
			queueAnimators[selectionIndex].SetBool(grabbedString, condition);
		}
	}
	private void GoToSelectionArray()
    {
        GoToGrabbedInQueueArray(false);
        GoToSelectedInQueue(false);
        inQueueArray = false;
		selectionIndex = IndexConversionToAllowedLetters();
    }
	private void SelectLettersInQueue()
	{
		GoToSelectedInQueue(true);
		if (MyInput.DiferentialLeftKeyDown() && selectionIndex < queuePlates.Count - 1)
		{
			GoToSelectedInQueue(false);
			selectionIndex++;
		}
		else if (MyInput.DiferentialRightKeyDown() && selectionIndex > 0)
		{
			GoToSelectedInQueue(false);
			selectionIndex--;
		}
		else if (MyInput.DiferentialUpKeyDown() && !SelectionQueueFull()){
            GoToSelectionArray();
		}
	}
	private bool SwitchingLetters(){
		// Uses real time, so the 0.13 s lockout also runs out while time is stopped.
		return Time.realtimeSinceStartup - letterSwitchTime < 0.13f;
	}
	private void QueueManagment()
	{
		// Holding the action key grabs the selected plate, so the arrows reorder it instead of
		// moving the selection.
		if (MyInput.ActionKeyPressed())
		{
			GoToGrabbedInQueueArray(true);
			SwitchLettersInQueue();
			if (MyInput.DiferentialUpKeyDown() && !SelectionQueueFull()){
				GoToSelectionArray();
			}
		}
		else
		{
			GoToGrabbedInQueueArray(false);
			SelectLettersInQueue();
		}
		// Keyboard removal is held back during a swap lerp, but the joystick key is not.
		if (MyInput.RemoveSpawnsorLetterJoyKeyDown() || ((MyInput.RemoveSpawnsorLetterBoardKeyTapped()) && !SwitchingLetters()) )
		{
			RemoveLetterFromCue(selectionIndex);
			if (QueueIsEmpty())
			{
				// With nothing left, selection returns to the last grid letter.
				inQueueArray = false;
				selectionIndex = allowedLettersAnimators.Length - 1;
				GoToSelectedInAllowedLetters(true);
			}
            else
            {
                // Otherwise the selection steps to the previous entry, but not below 0.
                selectionIndex = Mathf.Clamp(selectionIndex -= 1, 0, 7);
                GoToSelectedInQueue(true);
            }
		}
	}
    private void SelectLettersWithKeys()
    {
        if (!inQueueArray)
        {
            AllowedLettersSelection();
        }
        else
        {
            QueueManagment();
        }
    }
    private void ResetSelection()
    {
        // Clears the highlight in whichever area holds the selection, then returns to grid index
        // 0.
        if (inQueueArray)
        {
            GoToSelectedInQueue(false);
        }
        else
        {
            GoToSelectedInAllowedLetters(false);
        }
        selectionIndex = 0;
        inQueueArray = false;
    }
	#endregion
    #region Display Use Activation and Deactivation functions
    //Activate or Cancel the use of the machine or display
    private void ActivateDisplayUse(bool usingTimer)
	{
        // The machine type is clamped to 0 or 1 to pick the background sprite.
        DisplayCamera.EnableCamera(true, Mathf.Clamp((int)useMachine.machineType, 0, 1), usingTimer);
		mainCameraScript.ToggleBlurMainCamera(1);
		HeroController.heroIsUsingDisplay = true;
		Menu.menuNotAllowed = true;
        useMachine.ResetInstantiationTimer();
		// The queue is saved here so the cancel key can restore it.
		useMachine.SaveOriginalInstantiationStrings();
        // A full queue starts selection inside the queue, because the grid cannot add more
        // letters.
        if (SelectionQueueFull()){
            inQueueArray = true;
        }else{
            inQueueArray = false;
        }
		World.myHeroController.CeroOutHorizontalMovement(true);
		World.myHeroController.ResetVelocity();
	}

	public IEnumerator CancelDisplayUse()
	{
		// The rest of the current frame still runs with the session open, and the teardown happens
		// after it.
		yield return new WaitForEndOfFrame();
		DisplayCamera.EnableCamera(false, (int)useMachine.machineType, usingTimer);

        mainCameraScript.ToggleBlurMainCamera(-1);
        ResetSelection();

		HeroController.heroIsUsingDisplay = false;
		Menu.menuNotAllowed = false;
		// Every close forces the time scale back to 1.
		Time.timeScale = 1.0f;
	}
	#endregion

    private bool SelectionQueueFull()
    {
        bool done = true;
        // The queue counts as full at letterSelectionCount entries or more, so with
        // letterSelectionCount 0 it is always full.
        if (useMachine.instantiationStrings.Count < useMachine.letterSelectionCount){
            done = false;
        }
        return done;
    }

    private bool QueueIsEmpty()
    {
        return useMachine.instantiationStrings.Count == 0;
    }

    private void GotoUse(Animator thisAnimator)
	{
		thisAnimator.SetTrigger("use");
		mAnimatorInUse = thisAnimator;
	}

    private void ChangeButtonGamePadButtonAlpha(int index, float alpha)
    {
        Color spriteAlpha = gamePadButtonsRenderers[index].color;
        spriteAlpha.a = alpha;
        gamePadButtonsRenderers[index].color = spriteAlpha;
    }
	
    private void GoToQueueIsFull(bool condition)
    {
        float alpha = condition? 0.5f : 1.0f;
		// The first grid animator stands for the state of all of them, so the loop runs only when
		// the full state flips. Becoming full dims every plate to half alpha and moves the
		// selection to queue index 0. Becoming not full restores alpha 1 and leaves the selection
		// where it is.
		if (allowedLettersAnimators[0].GetBool("queue_full") != condition)
		{
            for (int i = 0; i < allowedLettersAnimators.Length; i++)
            {
                allowedLettersAnimators[i].SetBool("queue_full", condition);
                ChangeButtonGamePadButtonAlpha(i, alpha);
            }
            if (condition)
            {
                GoToSelectedInAllowedLetters(false);
                inQueueArray = condition;
                selectionIndex = 0;
            }
        }
    }
    //Reconfigure Display
    private void ScaleAllLetters()
    {
        // Steps lerpIndex by 5 per second of scaled time, or by 0.1 per call while time is
        // stopped, within 0 to 1. Clamp returns the bounds exactly, so the equality checks below
        // are reached.
        if (Time.timeScale == 0){ lerpIndex = Mathf.Clamp(lerpIndex + mUpdateOnPauseSpeed * scaleDirection * 5, 0.0f, 1.0f); }
        else { lerpIndex = Mathf.Clamp(lerpIndex + Time.deltaTime * scaleDirection * 5, 0.0f, 1.0f); }
        // Example: lerpIndex 0.5 gives scale (0.75, 0.5, 1), and at 0 the letters are flat at
        // (0.5, 0, 1).
        letterScale = new Vector3(Mathf.Lerp(0.5f, 1, lerpIndex), Mathf.Lerp(0, 1, lerpIndex), 1);
        // At most 13 children of useMachine.signLettersParent are scaled, and the count follows
        // the grid length.
        int signCount = Mathf.Clamp(allowedLettersTransforms.Length, 0, 13);
        for (int i = 0; i < signCount; i++)
        {
            useMachine.signLettersParent.GetChild(i).transform.localScale = letterScale;
        }
        // At 0 the letters are rebuilt and the queue lists are replaced with empty ones before
        // growing back. At 1 the animation stops and the direction resets to shrink for the next
        // run.
        if (lerpIndex == 0)
        {
            scaleDirection = 1;
            useMachine.ReconfigureLetters();
            InitiateQueArrays();
        }
        else if (lerpIndex == 1) { scaleDirection = -1; startReconfigurationAnimation = false; };
    }
}
