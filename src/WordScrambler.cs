/*
 * Runs the word scrambler. It gathers the non-fixed letters chained to the hero, shows copies of
 * them in a zoomed overlay where the player reorders them across an upper row and a lower row, and
 * then sends the real letters back into the world in the new order. CheckIfScramblerIsPossible and
 * ScramblerConditionsMet decide whether at least two letters qualify, InitializeScramble spawns
 * the copies, and SetupScramble starts or ends the zoom that Update drives through ZoomCameraIn.
 * Once the zoom first leaves zero, SpaceOutLetters and StartScramble run; each frame's input then
 * goes to NormalScramble or to the touch path, while LateUpdate resets stale animator flags. When
 * the zoom returns to zero the arrangement is either passed to the world or discarded, and
 * CancelScramble restores physics and clears the shared lists. Nearly all state is static and
 * filled by Start, so the static entry points need this component to have started first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using myClasses;
using UnityEngine.UI;
using MyObjectManager;

/// <summary>
/// Expects to sit on the object that also carries the scramble Camera (with a SpriteRenderer on its
/// first child), a Touch component and an Audio component, all fetched in Start. Most members are
/// static so other scripts can drive the scrambler without holding a reference.
/// </summary>
public class WordScrambler : MonoBehaviour
{
    /// <summary>
    /// Tutorial steps. tutorialPhase holds the current one, Start resets it to START, and
    /// GoThroughScramblerTutorial switches on it.
    /// </summary>
    public enum tutorialPhases { START, WS_HIGHLIGHT, LT_HIGHLIGHT, ACCEPT_HiGHLIGHT, TUTORIAL_DONE };
    private static Camera mainCamera;
    private static Camera scrambleCamera;
    private static SpriteRenderer whiteBackground;
    private WordCraft wordcraftScript;
    /// <summary>
    /// Maps each letter string from World.letterStrings to its scramble prefab.
    /// GetScrambleLetterPrefabs fills it asynchronously, and GetScrambleLetters looks up every
    /// spawned copy here by Letter.thisLetter, so a letter missing from the map throws
    /// KeyNotFoundException.
    /// </summary>
    public static Dictionary<string, GameObject> scrambleLetterPrefabs = null;
    /// <summary>
    /// scaleIn is the zoom direction: true makes Update zoom in, false zoom out. targetScale is the
    /// orthographic size reached at full zoom. scaleFactor (0.8) both scales that size and sets the
    /// camera offset.
    /// </summary>
    private static bool scaleIn;
    private static float targetScale;
    private static float scaleFactor;
    /// <summary>
    /// Zoom progress, from 0 (main view) to 1 (fully zoomed). ZoomCameraIn starts a scramble when
    /// this leaves 0 and ends it when it comes back to 0.
    /// </summary>
    private float scaleIndex;
    public float scaleSpeed;
    private static Vector2 wordCenter;
    /// <summary>
    /// World letters of the upper row in display order. GetWcLetters makes this the same list
    /// object as allowedAsWsLetters, so reordering one reorders the other.
    /// </summary>
    private static List<Letter> wcLetters = null;
    /// <summary>
    /// Working copy of WordCraft.letterScripts that the neighbour search consumes. Each letter
    /// found is removed from it so it is never collected twice.
    /// </summary>
    private static List<Letter> allWcLetters = null;
    /// <summary>
    /// Letters collected around the hero by CheckIfScramblerIsPossible, ordered left to right
    /// within each row. The scrambler is possible when this holds at least two.
    /// </summary>
    public static List<Letter> allowedAsWsLetters = null;
    /// <summary>
    /// distanceChecker is the probe box moved from letter to letter during the search.
    /// distanceCheckerSize (1.5 by 0.8) sets its horizontal reach and its height.
    /// </summary>
    private static Vector2 distanceCheckerSize;
    private static Rect distanceChecker;
    /// <summary>
    /// Snapshot taken in GetWcLetters of the world position of each collected letter.
    /// </summary>
    private static Vector3[] originalpositions = null;
    /// <summary>
    /// Every spawned copy in either row, used to animate, vanish and destroy them. remainingLetters
    /// holds only the copies that started in the lower row. Neither list is updated when a copy
    /// later moves between rows.
    /// </summary>
    private static List<GameObject> scrambleLetters = null;
    private static List<GameObject> remainingLetters = null;
    /// <summary>
    /// Behaviours of the other visible segment letters, frozen during a scramble.
    /// EnableLettersOnTop makes them dynamic again afterwards.
    /// </summary>
    private static List<LetterBehaviour> letterBehavioursOnTop;
    /// <summary>
    /// Upper-row data is kept as parallel lists indexed like wcLetters: each copy's transform, its
    /// half trigger width less WordCraft.letterWcTriggerSizeDiferenceHalfDistance, and its
    /// trigger's x offset. Every insert or removal must touch all of them at the same index.
    /// </summary>
    private static List<Transform> scrambleLettersTransforms = null;
    private static List<float> wcHorizontalSpacing = null;
    private static List<float> wcCenters = null;
    /// <summary>
    /// World point the passed word is built from. It is a lower letter found by CheckBottomletters,
    /// or else a point half a unit above and beside the hero. FirstLetterResetPosition marks it as
    /// unset.
    /// </summary>
    private static Vector3 firstLetterPosition;
    /// <summary>
    /// Lower-row parallel lists, matching the upper-row lists index for index.
    /// </summary>
    private static List<Letter> remainingWcLetters = null;
    private static List<Transform> remainingLettersTransforms = null;
    private static List<float> remainingLettersSpacing = null;
    private static List<float> remainingLettersCenter = null;
    /// <summary>
    /// Vertical offset of the lower row from the upper row, and the height of the upper row above
    /// the ws camera; Start sets both.
    /// </summary>
    private static float scrambleAndRemainingSeparation;
    private static float scrambleLettersVerticalPosition;
    /// <summary>
    /// The four selection lists alias either the upper-row lists or the lower-row lists; they are
    /// never copies. SwitchLetters therefore reorders whichever row is active, and lowerArray says
    /// which one that is.
    /// </summary>
    private static List<Transform> selectionArray = null;
    private static List<Letter> selectionLettersArray = null;
    private static List<float> selectionSpacingArray = null;
    private static List<float> selectionCentersArray = null;
    public static bool scramble;
    /// <summary>
    /// Index of the selected letter within the active selection lists.
    /// </summary>
    private static int scrambleIndex = 0;
    private static Vector3 cursorLetterScale;
    /// <summary>
    /// True while the selection is in the lower row. It also chooses the animator parameter names
    /// that GotToSelected and GoToGrabbed write.
    /// </summary>
    private static bool lowerArray = false;
    /// <summary>
    /// When this is true at the end of the zoom-out, the arrangement is passed to the world instead
    /// of being discarded. SetupScramble can only set it, and CancelScramble clears it.
    /// </summary>
    public static bool passScramble = false;
    /// <summary>
    /// Copy picked by a touch. SpaceOutArray leaves it where it is so the layout does not override
    /// a drag.
    /// </summary>
    private static Transform selectedLetter = null;
    private Touch touch;
    private static bool staticSimulatingNintedoPlatform;
    private float touchVerticalOffset;
    private static Transform buttonXMaster;
    private static Transform originalButtonXMasterParent;
    private static Vector3 originalLocalPosition;
    private static Animator buttonX = null;
    private static Animator[] buttonsInstructions = null;
    private static Audio audioScript;
    public static bool passingScramble;
    public LayerMask wallLayerMask = 0;
    public static bool tearAnimationRunning;
    /// <summary>
    /// The words at spawn time and the current upper word, compared by ScramblerContentNotChanged.
    /// </summary>
    private static string scrambleWord;
    private static string startScrambleWord;
    private static string startRemainingWord;
    public static tutorialPhases tutorialPhase;
    public static bool lerpCameraForTutorial = false;
    public static bool checkingTutorialWord;
    private static Animator wiiUGamePadIconAnimator = null;
    private static Animator buttonXAnimator = null;
    private static Animator scramblerTutorialAnimator = null;
    private static Animator freezeAssetAnimator = null;
    private static GameObject wsCanvas = null;
    private static InputImageSwitcher myInputImageSwitcher = null;
    private static Animator wsCanvasAnimator = null;
    private static Transform wsCamera = null;
    private static GameObject tutorialtext = null;
    private static GameObject allWsInstructionButtons = null;
    private static HeroController myHeroController = null;
    /// <summary>
    /// Step in seconds that UpdateOnPause uses both to advance the animators and to wait between
    /// steps.
    /// </summary>
    public float mUpdateOnPauseSpeed = 0.02f;
    private static GameObject mDummyForPause;
    private static WordScrambler mInstanceMe;
    static Transform thisTransform;
    /// <summary>
    /// Set by SetupScramble. UpdateOnPause keeps running only while it is true.
    /// </summary>
    public static bool mScramblerActive;
    //Staying Still Update fields
    static int maxScrambleLetters;
    /// <summary>
    /// Half widths of the lower-row copies hidden past the right end and the left end. Their counts
    /// tell how many indices at each end of the lower row are hidden. maxScrambleLetters (10, set
    /// in Start) is the row size past which copies get hidden.
    /// </summary>
    static List<float> rightOutOfBoundsSpacings;
    static List<float> leftOutOfBoundsSpacings;
    /// <summary>
    /// Arrow pair shown while lower-row copies are hidden. Animator 0 marks the left side and
    /// animator 1 the right side, as AddToLeftOutOfBounds and AddToRightOutOfBounds use them.
    /// </summary>
    static GameObject outOfboundsArrows;
    static Animator[] outOfboundsArrowsAnimators;
    static GameObject scramblerIsFullAlert;
    static Animator[] scramblerIsFullAlertAnimators;

    /// <summary>
    /// Set when the search pulls in letters from rows above or below. ScramblerContentNotChanged
    /// then reports a change even if both words still match.
    /// </summary>
    static bool mLettersAbove = false;

    /// <summary>
    /// Initialises all static state. The static entry points read these fields, so they need Start
    /// to have run first.
    /// </summary>
    void Start ()
	{
        mInstanceMe = this;

        thisTransform   = transform;
        mainCamera      = Camera.main;
		scrambleCamera  = GetComponent<Camera>();
        whiteBackground = scrambleCamera.transform.GetChild(0).GetComponent<SpriteRenderer>();
        wordcraftScript = GameObject.FindGameObjectWithTag("world").GetComponent<WordCraft>();
		GetScrambleLetterPrefabs();
        // The lower row sits 6.06 units below the upper row, and the upper row sits 4 units above
        // the ws camera.
        scrambleAndRemainingSeparation = -6.06f;
        scrambleLettersVerticalPosition = 4f;
		scaleIn = false;
		targetScale = 1f;
		scaleFactor = 0.8f;
		scaleIndex = 0f;
		// Overrides any value set on the public field in the inspector. At 10 per second, a full
		// zoom takes a tenth of a second.
		scaleSpeed = 10f; 
		scramble = false;
		scrambleIndex = 0;
		cursorLetterScale = new Vector3(1.2f, 1.2f, 1.2f);
		lowerArray = false;
		passScramble = false;
		selectedLetter = null;
        touch = GetComponent<Touch>();
        // Cached in a static so that static methods such as GetScrambleLetters and SetupScramble
        // can test for the touch path.
        staticSimulatingNintedoPlatform = touch.simulatingNintedoPlatform;
        touchVerticalOffset = 1f;
        GetButtonAnimators();
		audioScript = GetComponent<Audio>();
		passingScramble = false;
		tearAnimationRunning = false;
		scrambleWord = string.Empty;
        lerpCameraForTutorial = false;
        checkingTutorialWord = false;
        TutorialPhaseAsSTart();
        SetScramblerTutorialAnimator();
        freezeAssetAnimator = null;

        allWcLetters = null;
        allowedAsWsLetters = null;

        distanceChecker = new Rect();
        distanceCheckerSize = new Vector2(1.5f, 0.8f);

        selectionArray      = null;
        selectionLettersArray = null;
        selectionSpacingArray = null;
        selectionCentersArray = null;

        // The canvas and the camera come from tagged objects. Children 2 and 5 of the canvas are
        // the tutorial text and the instruction buttons. The ws camera stays off until
        // EnableScramblerCanvas turns it on.
        wsCanvas            = GameObject.FindGameObjectWithTag("Ws_Canvas").transform.GetChild(0).gameObject;
        wsCanvasAnimator    = wsCanvas.GetComponentInChildren<Animator>();
        myInputImageSwitcher = wsCanvas.GetComponent<InputImageSwitcher>();
        wsCamera            = GameObject.FindGameObjectWithTag("Ws_Camera").transform;
        tutorialtext        = wsCanvas.transform.GetChild(2).gameObject;
        allWsInstructionButtons = wsCanvas.transform.GetChild(5).gameObject;
        wsCamera.gameObject.SetActive(false);

        //Staying Still Update Methods
        maxScrambleLetters = 10; 
        // Fresh lists, so the first scramble starts with no hidden lower-row copies.
        rightOutOfBoundsSpacings = new List<float>();
        leftOutOfBoundsSpacings = new List<float>();
        SetOutOfBoundsArrows();
        SetScramblerIsFullAlert();
    }

    /// <summary>
    /// Runs after Update, so the animator flags it clears reflect the selection changes made this
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        if (scramble)
        {
            FixAnimatiorProblem();
        }
    }

    /// <summary>
    /// Steps the zoom every frame in the direction given by scaleIn; ZoomCameraIn does nothing once
    /// the index has reached that end. Input is handled only while scramble is set.
    /// </summary>
    void Update ()
	{
		if (scaleIn)
		{
			ZoomCameraIn(1);
		}
		else
		{
			ZoomCameraIn(-1);
		}

		if (scramble)
		{
			if (PlatformIndependant.RunsOnNintendoPlatform() || touch.simulatingNintedoPlatform)
			{
				NintendoTouchScramble();
			}
			else
			{
                NormalScramble();
			}
		}
	}

    /// <summary>
    /// The arrows object is the second child of the canvas's parent. Each of its two children holds
    /// its animator on its own first child.
    /// </summary>
    void SetOutOfBoundsArrows()
    {
        outOfboundsArrows = wsCanvas.transform.parent.GetChild(1).gameObject;
        outOfboundsArrowsAnimators = new Animator[2];
        for (int i = 0; i < 2; i++)
        {
            outOfboundsArrowsAnimators[i] = outOfboundsArrows.transform.GetChild(i).GetChild(0).GetComponent<Animator>();
        }
    }

    /// <summary>
    /// The alert object is the third child of the canvas's parent. All animators under it are
    /// collected so they can be triggered and stepped together.
    /// </summary>
    void SetScramblerIsFullAlert()
    {
        scramblerIsFullAlert = wsCanvas.transform.parent.GetChild(2).gameObject;
        scramblerIsFullAlertAnimators = scramblerIsFullAlert.GetComponentsInChildren<Animator>();
    }

    /// <summary>
    /// Sentinel point far outside the play space. GetScrambleLetters compares firstLetterPosition
    /// to it to tell whether the search found a lower letter.
    /// </summary>
    static Vector3 FirstLetterResetPosition()
    {
        return new Vector3(-2000f, -2000f, 0f);
    }

    /// <summary>
    /// Walks left from the probe box one letter at a time. The first non-fixed letter whose
    /// first-trigger bounds intersect distanceChecker is inserted at firstLetterIndex, so each
    /// newer find lands before the older ones and the chain reads left to right; the letter is then
    /// removed from allWcLetters. The box moves to that letter's left edge, with a negative width
    /// that mirrors the right-hand scan, and the search recurses. It stops when no letter touches
    /// the box, when allWcLetters is empty, or, in justCheck mode, once two letters are known.
    /// </summary>
    static void CheckLeftLetters(int firstLetterIndex, bool justCheck)
    {
        // Scans from the end. Only one letter is taken per call (see the break below), so removing
        // it cannot disturb the loop.
        for (int i = allWcLetters.Count - 1; i >= 0; i--)
        {
            if (allWcLetters[i].letterBehaviour && !allWcLetters[i].letterBehaviour.absoluteFixed)
            {
                Rect allWcLetterRect = new Rect(allWcLetters[i].wcTriggers[0].bounds.min.x, allWcLetters[i].wcTriggers[0].bounds.min.y,
                                                    allWcLetters[i].wcTriggers[0].size.x, allWcLetters[i].wcTriggers[0].size.y);
                if (MyIntersections.RectanglesIntersect(distanceChecker, allWcLetterRect))
                {
                    allowedAsWsLetters.Insert(firstLetterIndex, allWcLetters[i]);
                    allWcLetters.Remove(allWcLetters[i]);
                    if (allWcLetters.Count != 0)
                    {
                        // Same as !justCheck || allowedAsWsLetters.Count < 2. Every search step
                        // repeats this guard so that a justCheck search stops at two letters.
                        if (!justCheck || (justCheck && allowedAsWsLetters.Count < 2))
                        {
                            distanceChecker.x = allowedAsWsLetters[firstLetterIndex].wcTriggers[0].bounds.min.x;
                            distanceChecker.y = allowedAsWsLetters[firstLetterIndex].wcTriggers[0].bounds.min.y;
                            distanceChecker.width = -distanceCheckerSize.x;
                            CheckLeftLetters(firstLetterIndex,  justCheck);
                        }
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Mirror of CheckLeftLetters. Finds are appended, so the chain grows to the right, and the box
    /// moves to the right edge (bounds.max.x) of the newest letter with a positive width.
    /// </summary>
    static void CheckRightLetters(bool justCheck)
    {
        for (int i = 0; i < allWcLetters.Count; i++)
        {
            if (allWcLetters[i].letterBehaviour && !allWcLetters[i].letterBehaviour.absoluteFixed)
            {
                Rect allWcLetterRect = new Rect(allWcLetters[i].wcTriggers[0].bounds.min.x, allWcLetters[i].wcTriggers[0].bounds.min.y,
                                                    allWcLetters[i].wcTriggers[0].size.x, allWcLetters[i].wcTriggers[0].size.y);
                if (MyIntersections.RectanglesIntersect(distanceChecker, allWcLetterRect))
                {
                    allowedAsWsLetters.Add(allWcLetters[i]);
                    allWcLetters.Remove(allWcLetters[i]);
                    if (allWcLetters.Count != 0)
                    {
                        if (!justCheck || (justCheck && allowedAsWsLetters.Count < 2))
                        {
                            distanceChecker.x = allowedAsWsLetters[allowedAsWsLetters.Count - 1].wcTriggers[0].bounds.max.x;
                            distanceChecker.y = allowedAsWsLetters[allowedAsWsLetters.Count - 1].wcTriggers[0].bounds.min.y;
                            distanceChecker.width = distanceCheckerSize.x;
                            CheckRightLetters(justCheck);
                        }
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Looks below the current row. The box spans from the left edge of the row's leftmost letter
    /// to the right edge of its rightmost letter, starts at the leftmost letter's top and has a
    /// height of minus bottomCheckDistance. At most one letter is taken per call; it is appended
    /// and its position becomes firstLetterPosition, and then the row through it is grown with the
    /// left and right scans. While letters keep being found, the depth doubles and the method
    /// recurses with the same end indices, so the spanned width stays that of the hero's row while
    /// the depth runs 2, 4, 8 and so on.
    /// </summary>
    static void CheckBottomletters(ref int farMostLeftLetterIndex, ref int farMostRightLetterIndex, float bottomCheckDistance, bool justCheck)
    {
        if (allWcLetters.Count != 0)
        {
            if (!justCheck || (justCheck && allowedAsWsLetters.Count < 2))
            {
                distanceChecker.x = allowedAsWsLetters[farMostLeftLetterIndex].wcTriggers[0].bounds.min.x;
                distanceChecker.y = allowedAsWsLetters[farMostLeftLetterIndex].wcTriggers[0].bounds.max.y;
                distanceChecker.width = Mathf.Abs(allowedAsWsLetters[farMostLeftLetterIndex].wcTriggers[0].bounds.min.x - allowedAsWsLetters[farMostRightLetterIndex].wcTriggers[0].bounds.max.x);
                distanceChecker.height = -bottomCheckDistance;
                bool lowerLettersFound = false;
                for (int i = 0; i < allWcLetters.Count; i++)
                {
                    if (allWcLetters[i].letterBehaviour && !allWcLetters[i].letterBehaviour.absoluteFixed)
                    {
                        Rect allWcLetterRect = new Rect(allWcLetters[i].wcTriggers[0].bounds.min.x, allWcLetters[i].wcTriggers[0].bounds.min.y,
                                                            allWcLetters[i].wcTriggers[0].size.x, allWcLetters[i].wcTriggers[0].size.y);
                        if (MyIntersections.RectanglesIntersect(distanceChecker, allWcLetterRect))
                        {
                            lowerLettersFound = true;
                            allowedAsWsLetters.Add(allWcLetters[i]);
                            // The lower letter becomes the anchor that PassScrambleToWc builds the
                            // word from.
                            firstLetterPosition = allWcLetters[i].thisTransform.position;
                            allWcLetters.Remove(allWcLetters[i]);
                            mLettersAbove = true;
                            break;
                        }
                    }
                }
                if (allWcLetters.Count != 0)
                {
                    if (!justCheck || (justCheck && allowedAsWsLetters.Count < 2))
                    {
                        // Starts from the last collected letter, which is the new lower letter if
                        // one was found.
                        distanceChecker.x = allowedAsWsLetters[allowedAsWsLetters.Count - 1].wcTriggers[0].bounds.min.x;
                        distanceChecker.y = allowedAsWsLetters[allowedAsWsLetters.Count - 1].wcTriggers[0].bounds.min.y;
                        distanceChecker.width = -distanceCheckerSize.x;
                        distanceChecker.height = distanceCheckerSize.y;
                        // Using Count as the insertion index places the letters found on this
                        // leftward pass after every earlier find and before the lower letter, so
                        // this row also reads left to right.
                        CheckLeftLetters(allowedAsWsLetters.Count, justCheck);
                        if (allWcLetters.Count != 0)
                        {
                            distanceChecker.x = allowedAsWsLetters[allowedAsWsLetters.Count - 1].wcTriggers[0].bounds.max.x;
                            distanceChecker.width = distanceCheckerSize.x;
                            CheckRightLetters(justCheck);
                        }
                    }
                }
                

                if (lowerLettersFound)
                {
                    // Doubles the depth for the next level, so a first depth of 2 becomes 4, then
                    // 8.
                    bottomCheckDistance += bottomCheckDistance;
                    CheckBottomletters(ref farMostLeftLetterIndex, ref farMostRightLetterIndex, bottomCheckDistance, justCheck);
                }
            }
        }

    }

    /// <summary>
    /// Looks above the row. The box spans the row's width from the leftmost letter's bottom, and
    /// its height is whatever the earlier steps left plus 2 per call. Unlike the other scans, it
    /// takes every intersecting letter in one pass and inserts them at the front in the order
    /// found. Both end indices shift by one per letter so they keep pointing at the same row
    /// letters. Found letters leave allWcLetters only after the loop, which keeps the loop's
    /// indices valid, and the method recurses until a pass finds nothing.
    /// </summary>
    static void CheckUpperLetters(ref int farMostLeftLetterIndex, ref int farMostRightLetterIndex, bool justCheck)
    {
        if (allWcLetters.Count != 0)
        {
            if (!justCheck || (justCheck && allowedAsWsLetters.Count < 2))
            {
                distanceChecker.x = allowedAsWsLetters[farMostLeftLetterIndex].wcTriggers[0].bounds.min.x;
                distanceChecker.y = allowedAsWsLetters[farMostLeftLetterIndex].wcTriggers[0].bounds.min.y;
                distanceChecker.width = Mathf.Abs(allowedAsWsLetters[farMostLeftLetterIndex].wcTriggers[0].bounds.min.x - allowedAsWsLetters[farMostRightLetterIndex].wcTriggers[0].bounds.max.x);
                // The height accumulates across recursive calls, so each level reaches 2 units
                // higher than the previous one.
                distanceChecker.height += 2f;
                List<Letter> upperLetters = new List<Letter>();
                int upperLettersInsertion = 0;
                for (int i = 0; i < allWcLetters.Count; i++)
                {
                    if (allWcLetters[i].letterBehaviour && !allWcLetters[i].letterBehaviour.absoluteFixed)
                    {
                        Rect allWcLetterRect = new Rect(allWcLetters[i].wcTriggers[0].bounds.min.x, allWcLetters[i].wcTriggers[0].bounds.min.y,
                                                            allWcLetters[i].wcTriggers[0].size.x, allWcLetters[i].wcTriggers[0].size.y);
                        if (MyIntersections.RectanglesIntersect(distanceChecker, allWcLetterRect))
                        {
                            allowedAsWsLetters.Insert(upperLettersInsertion, allWcLetters[i]);
                            upperLetters.Add(allWcLetters[i]);
                            upperLettersInsertion++;
                            farMostRightLetterIndex = farMostRightLetterIndex + 1;
                            farMostLeftLetterIndex = farMostLeftLetterIndex + 1;
                            mLettersAbove = true;
                        }
                    }
                }
                if (upperLetters.Count != 0)
                {
                        if (!justCheck || (justCheck && allowedAsWsLetters.Count < 2))
                        {
                            for (int i = 0; i < upperLetters.Count; i++)
                            {
                                allWcLetters.Remove(upperLetters[i]);
                            }
                            CheckUpperLetters(ref farMostLeftLetterIndex, ref farMostRightLetterIndex, justCheck);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Entry point of the search. It resets the results and copies WordCraft.letterScripts. With at
    /// least two letters, it places a 1.5-wide, 0.8-tall box against the hero's left side, centred
    /// vertically on the hero's top edge, and scans left; the same box, flipped to the hero's right
    /// side, then scans right. If that found anything, the rows below and above the chain are
    /// searched, using the chain's first and last indices as the row extent. justCheck limits the
    /// work to finding two letters.
    /// </summary>
    public static void CheckIfScramblerIsPossible(Transform heroTransform, float heroHalfWidth, float heroHalfHeight, bool justCheck)
    {
        mLettersAbove = false;
        firstLetterPosition = FirstLetterResetPosition();
        allowedAsWsLetters = new List<Letter>();
        if (WordCraft.letterScripts != null)
        {
            // A new list, so removing found letters does not change WordCraft.letterScripts
            // itself.
            allWcLetters = new List<Letter>(WordCraft.letterScripts);
        }
        if (allWcLetters != null && allWcLetters.Count > 1)
        {
            distanceChecker = new Rect(heroTransform.position.x - heroHalfWidth, heroTransform.position.y + heroHalfHeight - distanceCheckerSize.y / 2f,
                                       -distanceCheckerSize.x, distanceCheckerSize.y);
            CheckLeftLetters(0, justCheck);
            if (allWcLetters.Count != 0)
            {
                if (!justCheck || (justCheck && allowedAsWsLetters.Count < 2))
                {
                    distanceChecker.x = heroTransform.position.x + heroHalfWidth;
                    // Negating the width turns the leftward box into a rightward box of the same
                    // size.
                    distanceChecker.width = -distanceChecker.width;
                    CheckRightLetters(justCheck);
                    if (allowedAsWsLetters.Count > 0)
                    {
                        if (!justCheck || (justCheck && allowedAsWsLetters.Count < 2))
                        {
                            int farMostLeftLetterIndex = 0;
                            int farMostRightLetterIndex = allowedAsWsLetters.Count - 1;
                            // The height is zeroed so that CheckBottomletters sets it from the
                            // probe depth and CheckUpperLetters grows it from there.
                            distanceChecker.height = 0f;
                            float bottomLettersCheckDistanceSensor = 2f;
                            CheckBottomletters(ref farMostLeftLetterIndex, ref farMostRightLetterIndex, bottomLettersCheckDistanceSensor, justCheck);
                            CheckUpperLetters(ref farMostLeftLetterIndex, ref farMostRightLetterIndex, justCheck);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Meaningful only after CheckIfScramblerIsPossible; true when that search collected two or
    /// more letters.
    /// </summary>
    public static bool ScramblerConditionsMet()
    {
        bool scramblerPossible = false;
        if (allowedAsWsLetters != null && allowedAsWsLetters.Count > 1)
        {
            scramblerPossible = true;
        }
        return scramblerPossible;
    }

	/// <summary>
	/// Builds the prefab map once World.letterStrings is available, waiting in a coroutine until
	/// the value is non-null. Each prefab is loaded from Resources at
	/// Prefabs/Scramble_Letters/Scramble_ followed by the letter string. Dictionary.Add throws if a
	/// letter string appears twice.
	/// </summary>
	private void GetScrambleLetterPrefabs()
	{
		scrambleLetterPrefabs = new Dictionary<string, GameObject>();
        StartCoroutine(Wait.UntilCondition(World.letterStrings, (string[] obj) => { return (obj == null) ? false : true; }, () =>
        {
            for (int i = 0; i < World.letterStrings.Length; i++)
            {
                scrambleLetterPrefabs.Add(World.letterStrings[i], Resources.Load("Prefabs/Scramble_Letters/Scramble_" + World.letterStrings[i]) as GameObject);
            }
        }));        
	}

    void SetScramblerTutorialAnimator()
    {
    }

    /// <summary>
    /// Fallback anchor for when no lower letter was found: half a unit above the hero, shifted half
    /// a unit toward the side where the collected letters are.
    /// </summary>
    static void GetFirstLetterPosition()
    {
        firstLetterPosition = World.hero.transform.position;
        firstLetterPosition.y += 0.5f;
        if (!HeroIsOnRight())
        {
            firstLetterPosition.x += 0.5f;
        }
        else
        {
            firstLetterPosition.x -= 0.5f;
        }
    }
	
	/// <summary>
	/// Freezes the non-fixed letters of one word from WordCraft.horizontalWordsLetters and disables
	/// their colliders. It also leaves wcLetters pointing at that word's list.
	/// </summary>
	public static void MakeWcLettersKinematic(int wordIndex)
	{
        Debug.Log("MakeWcLettersKinematic");
        wcLetters = WordCraft.horizontalWordsLetters[wordIndex];
		for (int i = 0; i < wcLetters.Count; i++)
		{
			Letter letter = wcLetters[i];
			if (!letter.letterBehaviour.absoluteFixed)
			{
				wcLetters[i].letterBehaviour.MakeKinematic();
				wcLetters[i].letterBehaviour.enableColliders = false;
			}
		}
	}

    /// <summary>
    /// Makes wcLetters the very list the search collected, so later edits to wcLetters also change
    /// allowedAsWsLetters, and records where each letter stood.
    /// </summary>
    private static void GetWcLetters()
	{
		wcLetters = allowedAsWsLetters;
        int wcLettersCount = allowedAsWsLetters.Count;
		originalpositions = new Vector3[wcLettersCount];
		for (int i = 0; i < wcLettersCount; ++i)
		{
			originalpositions[i] = wcLetters[i].letterBehaviour.thisTransform.position;
		}
	}

    /// <summary>
    /// Point 4 units above the ws camera; both rows are centred on its x. Returning a Vector2 drops
    /// the z value.
    /// </summary>
    static Vector2 WordCenter()
    {
        Vector3 center = wsCamera.transform.position;
        center.y += scrambleLettersVerticalPosition;
        return center;
    }

   

    /// <summary>
    /// Appends one copy to the upper-row parallel lists and its letter to startScrambleWord. The
    /// letter o takes its half width from resizedTriggerWidth, and other letters from the first
    /// trigger's half size; both subtract WordCraft.letterWcTriggerSizeDiferenceHalfDistance.
    /// </summary>
    static void AddLettersToScrambleArray(GameObject scrambleLetter, Letter letterScript, Vector3 letterPosition)
    {
        scrambleLetters.Add(scrambleLetter);
        scrambleLettersTransforms.Add(scrambleLetter.transform);
        if (letterScript.thisLetter == "o")
        {
            wcHorizontalSpacing.Add(letterScript.resizedTriggerWidth / 2f - WordCraft.letterWcTriggerSizeDiferenceHalfDistance);
        }
        else
        {
            wcHorizontalSpacing.Add(letterScript.triggersHalfSize[0].x - WordCraft.letterWcTriggerSizeDiferenceHalfDistance);
        }
        wcCenters.Add(letterScript.wcTriggers[0].offset.x);

        startScrambleWord += letterScript.thisLetter;
    }

    /// <summary>
    /// Same bookkeeping for the lower row. The copy also joins scrambleLetters so cleanup reaches
    /// it, is set to fade and to the wsUpperArray state, and its letter is appended to
    /// remainingWcLetters and startRemainingWord.
    /// </summary>
    static void AddLettersToRemainingArray(GameObject scrambleLetter, Letter letterScript, Vector3 letterPosition)
    {
        scrambleLetters.Add(scrambleLetter);
        remainingLetters.Add(scrambleLetter);
        remainingLettersTransforms.Add(scrambleLetter.transform);
        if (letterScript.thisLetter == "o")
        {
            remainingLettersSpacing.Add(letterScript.resizedTriggerWidth / 2f - WordCraft.letterWcTriggerSizeDiferenceHalfDistance);
        }
        else
        {
            remainingLettersSpacing.Add(letterScript.triggersHalfSize[0].x - WordCraft.letterWcTriggerSizeDiferenceHalfDistance);
        }
        remainingLettersCenter.Add(letterScript.wcTriggers[0].offset.x);

        GotoFadeOut(remainingLettersTransforms[remainingLettersTransforms.Count - 1], true);
        GoToWsUpperArray(remainingLettersTransforms[remainingLettersTransforms.Count - 1], true);

        remainingWcLetters.Add(letterScript);

        startRemainingWord += letterScript.thisLetter;
    }

    /// <summary>
    /// Leaves wcLetters holding only the upper row, so its indices match scrambleLettersTransforms.
    /// Because wcLetters is allowedAsWsLetters, the collected list shrinks as well.
    /// </summary>
    static void RemoveRemainingLettersFromWsArray()
    {
        for (int i = 0; i < remainingWcLetters.Count; i++)
        {
            wcLetters.Remove(remainingWcLetters[i]);
        }
    }

    /// <summary>
    /// Builds both rows. Every non-fixed collected letter is frozen and its prefab is spawned at
    /// the word centre with z 0.5. The first maxScrambleLetters - 2 copies form the upper row and
    /// the rest form the lower row; fixed letters get no copy. Segment letters that are not in the
    /// word are frozen as letters on top. The upper row starts selected on the non-touch path, and
    /// both rows are then laid out.
    /// </summary>
    public static void GetScrambleLetters(bool selectFirstLetter)
    {
        scrambleLetters = new List<GameObject>();
        scrambleLettersTransforms = new List<Transform>();
        wcHorizontalSpacing = new List<float>();
        wcCenters = new List<float>();
        remainingLetters = new List<GameObject>();
        remainingWcLetters = new List<Letter>();
        remainingLettersTransforms = new List<Transform>();
        remainingLettersSpacing = new List<float>();
        remainingLettersCenter = new List<float>();
        rightOutOfBoundsSpacings = new List<float>();
        leftOutOfBoundsSpacings = new List<float>();
        GetWcLetters();
        wordCenter = WordCenter();

        startScrambleWord = string.Empty;
        startRemainingWord = string.Empty;

        // Starts from every segment letter. Each collected letter is removed below, so only the
        // other segment letters are left for InitializeRemainingLetters to freeze.
        var visibleSegments = new List<Transform>(WordCraft.segmentLetters);

        for (int i = 0; i < wcLetters.Count; i++)
        {
            Letter letter = wcLetters[i];
            if (!letter.letterBehaviour.absoluteFixed)
            {
                wcLetters[i].letterBehaviour.MakeKinematic();
                wcLetters[i].letterBehaviour.enableColliders = false;
                GameObject scrambleLetter = Instantiate(scrambleLetterPrefabs[letter.thisLetter], letter.thisTransform.position, Quaternion.identity);
                Vector3 letterPosition = wordCenter;
                letterPosition.z = 0.5f;
                scrambleLetter.transform.position = letterPosition;

                // With maxScrambleLetters at 10, copies 1 to 8 go to the upper row and the ninth
                // onward go to the lower row.
                if (scrambleLetters.Count < maxScrambleLetters - 2)
                {
                    AddLettersToScrambleArray(scrambleLetter, letter, letterPosition);

                }
                else
                {
                    AddLettersToRemainingArray(scrambleLetter, letter, letterPosition);
                    // Past ten lower-row copies, each new one, which is the rightmost, is hidden
                    // at once. For example, 20 copies give 8 above and 12 below, with the last two
                    // hidden on the right.
                    if (remainingLetters.Count > maxScrambleLetters)
                    {
                        int remainingMostRightIndex = remainingLettersSpacing.Count - 1;
                        rightOutOfBoundsSpacings.Insert(0, remainingLettersSpacing[remainingMostRightIndex]);
                        GoToOutOfBounds(remainingMostRightIndex, true, true);
                    }
                }

                if (PlatformIndependant.RunsOnNintendoPlatform() || staticSimulatingNintedoPlatform)
                {
                    SetupDragAnimations(scrambleLetter.transform);
                }
                visibleSegments.Remove(letter.thisTransform);
            }
            else
            {
                visibleSegments.Remove(letter.thisTransform);
            }
        }

        // Must follow the loop, because remainingWcLetters is complete only at this point.
        RemoveRemainingLettersFromWsArray();
      
        // Selection begins in the upper row. These assignments are aliases, not copies.
        selectionArray = scrambleLettersTransforms;
        selectionLettersArray = wcLetters;

        selectionCentersArray = wcCenters;
        selectionSpacingArray = wcHorizontalSpacing;
        if (!PlatformIndependant.RunsOnNintendoPlatform() && !staticSimulatingNintedoPlatform)
        {
            if (selectFirstLetter)
            {
                // scrambleIndex is 0 here, as left by Start or CancelScramble.
                GotToSelected(selectionArray[scrambleIndex], true);
            }
        }

        // Only a lower letter found by CheckBottomletters moves firstLetterPosition off the
        // sentinel.
        if (firstLetterPosition == FirstLetterResetPosition())
        {
            GetFirstLetterPosition();
        }

        InitializeRemainingLetters(visibleSegments);
        if (rightOutOfBoundsSpacings.Count > 0)
        {
            ActivateOutOfBoundArrow(1, true);
        }

        // Lays out the upper row at the word centre and the lower row 6.06 units below it; the
        // lower row is also shifted for hidden copies.
        SpaceOutArray(selectionArray.ToArray(), selectionSpacingArray.ToArray(), selectionCentersArray.ToArray(), wordCenter.y);
        SpaceOutArray(remainingLettersTransforms.ToArray(), remainingLettersSpacing.ToArray(), remainingLettersCenter.ToArray(), wordCenter.y + scrambleAndRemainingSeparation, true);
    }

    /// <summary>
    /// Remembers the button's original parent and local position so that ResetButtonXMaster can
    /// restore them after PutButtonXMasterAtCameraPosition reparents it.
    /// </summary>
    void SetButtonXMaster()
    {
        buttonXMaster = GameObject.FindGameObjectWithTag("button_x").transform;
        originalButtonXMasterParent = buttonXMaster.parent;
        originalLocalPosition = buttonXMaster.localPosition;
    }

    /// <summary>
    /// Needs the tagged button_x object and both button_instruction objects in the scene; each of
    /// their animators sits on the first child.
    /// </summary>
    void GetButtonAnimators()
    {
        SetButtonXMaster();
        buttonX = buttonXMaster.GetChild(0).GetComponent<Animator>();

        GameObject[] instructionalButtons = new GameObject[2];
        instructionalButtons[0] = GameObject.FindGameObjectWithTag("button_instruction_a");
        instructionalButtons[1] = GameObject.FindGameObjectWithTag("button_instruction_b");

        buttonsInstructions = new Animator[instructionalButtons.Length];
        for (int i = 0; i < instructionalButtons.Length; i++)
        {
            buttonsInstructions[i] = instructionalButtons[i].transform.GetChild(0).GetComponent<Animator>();
        }
    }

    public static void ResetButtonXMaster()
    {
        buttonXMaster.parent = originalButtonXMasterParent;
        buttonXMaster.localPosition = originalLocalPosition;
    }

    /// <summary>
    /// Parents the button to this camera at a fixed local offset, enables its image switcher and
    /// picks keyboard or joystick sprites based on the current input device.
    /// </summary>
    public static void PutButtonXMasterAtCameraPosition()
    {
        buttonXMaster.parent = thisTransform;
        GameObject buttonXGO = buttonXMaster.GetChild(0).gameObject;
        buttonXGO.SetActive(true);
        InputImageSwitcher buttonXImageSwitcher = buttonXGO.GetComponent<InputImageSwitcher>();
        buttonXImageSwitcher.enabled = true;
        if (MyInput.IsKeyboardInUse())
        {
            buttonXImageSwitcher.SetKeyboardSprites();
        }
        else
        {
            buttonXImageSwitcher.SetJoystickSprites();
        }
        buttonXMaster.localPosition = new Vector3(-9f, -2.27f, 3f);

    }

    /// <summary>
    /// Places the lower row the same way SpaceOutArray does, but moves the transforms directly,
    /// leaves y unchanged, and adds neither the 0.45 correction nor the mask border shift.
    /// </summary>
    static void RepositionRemaining()
    {
        int remainingLength = remainingLettersTransforms.Count;
        float lettersSpacing = 0f;
        float blankSpacing = 0.1f;
        float doBlankSpacing = blankSpacing / 2f;

        for (int i = 0; i < remainingLength; i++)
        {
            lettersSpacing += remainingLettersSpacing[i];
        }

        Vector3[] remainingLetterPositions = new Vector3[remainingLength];
        for (int i = 0; i < remainingLength; i++)
        {
            remainingLetterPositions[i] = remainingLettersTransforms[i].position;
            if (i == 0)
            {
                remainingLetterPositions[i].x = wordCenter.x - lettersSpacing + remainingLettersSpacing[i] - remainingLettersCenter[i] + doBlankSpacing;
            }
            else
            {
                remainingLetterPositions[i].x = remainingLetterPositions[i - 1].x + remainingLettersSpacing[i - 1] + remainingLettersCenter[i - 1] +
                                                remainingLettersSpacing[i] - remainingLettersCenter[i] - blankSpacing;
            }
            remainingLettersTransforms[i].position = remainingLetterPositions[i];
        }
    }

    /// <summary>
    /// Freezes one segment letter, sets its colliders as requested, turns off repositionOnTouch and
    /// records it for EnableLettersOnTop. Letters without a Rigidbody2D are skipped. The parameter
    /// hides the static field of the same name.
    /// </summary>
    static void MakeLetterKinematic(List<Transform> allWcLetters, int i, bool enableColliders)
    {
        LetterBehaviour letterBehaviour = allWcLetters[i].GetComponent<Letter>().letterBehaviour;
        if (letterBehaviour.thisRigisbody2D)
        {
            letterBehaviour.MakeKinematic();
            letterBehaviour.enableColliders = enableColliders;
            letterBehaviour.repositionOnTouch = false;
            letterBehavioursOnTop.Add(letterBehaviour);
        }
    }

    /// <summary>
    /// Freezes every given transform with its colliders on; each transform needs a Letter
    /// component.
    /// </summary>
    static void GetRemainingLetters(List<Transform> allWcLetters)
    {
        for (int i = 0; i < allWcLetters.Count; i++)
        {
            Transform firstUsedLetter = wcLetters[0].masterTransform;
            Transform lastUsedLetter = wcLetters[wcLetters.Count - 1].masterTransform;
            MakeLetterKinematic(allWcLetters, i, true);
        }
    }

    /// <summary>
    /// Starts a new record of frozen letters. CancelScramble and PassScramble later call
    /// EnableLettersOnTop, which reads this list.
    /// </summary>
    public static void InitializeRemainingLetters(List<Transform> allWcLetters)
    {
        letterBehavioursOnTop = new List<LetterBehaviour>();
        GetRemainingLetters(allWcLetters);
    }
    public static void EnableTutorialCanvasText(bool condition)
    {
        tutorialtext.SetActive(condition);
    }

    public static void EnableAllInstructionButtons(bool condition)
    {
        allWsInstructionButtons.SetActive(condition);
    }

    /// <summary>
    /// Shows or hides the arrow pair. On hide, both arrows are also reset so that neither comes
    /// back already active.
    /// </summary>
    static void ActivateOutOfBoundsArrows(bool condition)
    {
       outOfboundsArrows.SetActive(condition);
        if (!condition)
        {
            for (int i = 0; i < 2; i++)
            {
                ActivateOutOfBoundArrow(i, condition);
            }
        }
    }

    /// <summary>
    /// Writes the activate flag only when it differs from the current value.
    /// </summary>
    static void ActivateOutOfBoundArrow(int arrowIndex, bool condition)
    {
        if (outOfboundsArrowsAnimators[arrowIndex].GetBool("activate") != condition)
        {
            outOfboundsArrowsAnimators[arrowIndex].SetBool("activate", condition);
        }
    }
   
	/// <summary>
	/// Shows or hides the canvas, the ws camera, the arrow pair and the full alert together.
	/// </summary>
	public static void EnableScramblerCanvas(bool condition)
	{
        wsCanvas.SetActive(condition);
        wsCamera.gameObject.SetActive(condition);
        ActivateOutOfBoundsArrows(condition);
        scramblerIsFullAlert.SetActive(condition);

    }

	/// <summary>
	/// The canvas and the ws camera are enabled before the rows are built.
	/// </summary>
	public static void InitializeScramble(bool selectFirstLetter)
	{
		EnableScramblerCanvas(true);
        GetScrambleLetters(selectFirstLetter);
    }

    /// <summary>
    /// Coroutine that keeps the scrambler animating without depending on normal frame updates. It
    /// first calls MyStart on every copy. It then repeatedly clears stale grab and selection flags,
    /// advances each animator by mUpdateOnPauseSpeed with Animator.Update, steps each copy's lerp
    /// by the same amount, and waits that long in real time. It ends after a step in which
    /// mScramblerActive is false, and it must be started only after the rows exist.
    /// </summary>
    public IEnumerator UpdateOnPause()
    {
        for (int i = 0; i < scrambleLetters.Count; i++)
        {
            scrambleLetters[i].GetComponent<WsLetter>().MyStart();            
        }
        for (int i = 0; i < remainingLetters.Count; i++)
        {
            remainingLetters[i].GetComponent<WsLetter>().MyStart();
        }
        for (; ; )
        {
            // Only the selected copy keeps its flags; every other copy is cleared, as
            // FixAnimatiorProblem also does.
            if (selectionArray[scrambleIndex] != null)
            {
                for (int i = 0; i < scrambleLetters.Count; i++)
                {
                    Animator letterAnimator = scrambleLetters[i].GetComponentInChildren<Animator>();
                   
                    if (scrambleLetters[i].transform != selectionArray[scrambleIndex])
                    {
                        letterAnimator.SetBool("grabbed", false);
                        letterAnimator.SetBool("remaining_grabbed", false);
                        letterAnimator.SetBool("selected", false);
                        letterAnimator.SetBool("remaining_selected", false);
                    }

                    letterAnimator.SetBool("fadeOut", false);
                }
                for (int i = 0; i < remainingLetters.Count; i++)
                {
                    if (remainingLetters[i].transform != selectionArray[scrambleIndex])
                    {
                        Animator letterAnimator = remainingLetters[i].GetComponentInChildren<Animator>();
                        letterAnimator.SetBool("grabbed", false);
                        letterAnimator.SetBool("remaining_grabbed", false);
                        letterAnimator.SetBool("selected", false);
                        letterAnimator.SetBool("remaining_selected", false);
                    }
                }
            }
            for (int i = 0; i < scrambleLetters.Count; i++)
            {
                Animator letterAnimator = scrambleLetters[i].GetComponentInChildren<Animator>();
                letterAnimator.Update(mUpdateOnPauseSpeed);
                scrambleLetters[i].GetComponent<WsLetter>().LerpLetters(mUpdateOnPauseSpeed);
            }
            for (int i = 0; i < remainingLetters.Count; i++)
            {
                Animator letterAnimator = remainingLetters[i].GetComponentInChildren<Animator>();
                letterAnimator.Update(mUpdateOnPauseSpeed);
                remainingLetters[i].GetComponent<WsLetter>().LerpLetters(mUpdateOnPauseSpeed);
            }
            for (int i = 0; i < 2; i++)
            {
                outOfboundsArrowsAnimators[i].Update(mUpdateOnPauseSpeed);
            }
            foreach (Animator alert in scramblerIsFullAlertAnimators)
            {
                alert.Update(mUpdateOnPauseSpeed);
            }
            if (CinematicOverlayCamera.GetInstance())
            {
                CinematicOverlayCamera.GetInstance().UpdateAnimator(mUpdateOnPauseSpeed);
            }
            wsCanvasAnimator.Update(mUpdateOnPauseSpeed);
            // WaitForSecondsNew measures real time, so this wait still elapses when Time.timeScale
            // is zero, which a WaitForSeconds would not do.
            yield return StartCoroutine(WaitForSecondsNew(mUpdateOnPauseSpeed));
            if (!mScramblerActive)
                break;
        }
    }
    /// <summary>
    /// Yields once per frame until _time seconds of Time.realtimeSinceStartup have passed.
    /// </summary>
    public IEnumerator WaitForSecondsNew(float _time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + _time)
            yield return null;
    }

    /// <summary>
    /// Switches physics for every letter in both rows: true makes them dynamic with colliders,
    /// false makes them kinematic without colliders. Fixed letters are left untouched.
    /// </summary>
    private void EnableWcLettersColliders(bool condition)
	{
		foreach (Letter letter in wcLetters)
		{
            if (!letter.letterBehaviour.absoluteFixed)
            {
                if (!letter.letterBehaviour.absoluteFixed)
                {
                    letter.letterBehaviour.thisRigisbody2D.isKinematic = !condition;
                }
                letter.letterBehaviour.thisRigisbody2D.isKinematic = !condition;
                letter.letterBehaviour.CollidersEnabled(condition);
                letter.letterBehaviour.enableColliders = condition;
            }
		}
        foreach (Letter letter in remainingWcLetters)
        {
            if (!letter.letterBehaviour.absoluteFixed)
            {
                if (!letter.letterBehaviour.absoluteFixed)
                {
                    letter.letterBehaviour.thisRigisbody2D.isKinematic = !condition;
                }
                letter.letterBehaviour.CollidersEnabled(condition);
                letter.letterBehaviour.enableColliders = condition;

            }
        }
    }

    /// <summary>
    /// Returns the height at which a letter placed at letterPosition rests on the first hit on
    /// World.staticGroundLayer. A ray is cast from a point above the letter's bottom toward that
    /// bottom, first at the centre x and, on a miss, at the left and right edges. Each of up to
    /// seven tries starts one unit higher. On a hit, the letter rests 0.2 above the hit point: hit
    /// y 2 with half height 0.5 gives 2.7. If no try hits, the result is 0.2 above the given y.
    /// </summary>
    private float VerticalPosition(Letter letter, Vector3 letterPosition)
    {
        Vector2 sourceRay = letterPosition;
        sourceRay.y -= letter.letterBehaviour.halfscale.y;

        float[] rayPositionX = { letterPosition.x, letterPosition.x - letter.letterBehaviour.halfscale.x, letterPosition.x + letter.letterBehaviour.halfscale.x };
        for (int i = 0; i < 7; i++)
        {
            letterPosition.y = sourceRay.y + i;
            RaycastHit2D hitPos = Rays.CastRay(new Vector2(rayPositionX[0], letterPosition.y), sourceRay, 5f + 6f, World.staticGroundLayer);
            if (!hitPos)
            {
                for (int j = 1; j < 3; j++)
                {
                    hitPos = Rays.CastRay(new Vector2(rayPositionX[j], letterPosition.y), new Vector2(rayPositionX[j], sourceRay.y), 5f + 6f, World.staticGroundLayer, false);
                    if (hitPos)
                    {
                        break;
                    }
                }
            }
            if (hitPos)
            {
                letterPosition.y = hitPos.point.y + letter.letterBehaviour.halfscale.y + 0.2f;
                break;
            }
            else
            {
                // The bottom of the source plus the half height gives back the original y, and 0.2
                // is added to it.
                letterPosition.y = sourceRay.y + letter.letterBehaviour.halfscale.y + 0.2f;
            }
        }
        return letterPosition.y;
    }

    /// <summary>
    /// Records the target on the letter's behaviour, grounded first and then raised by
    /// verticalCorrection, and fires pass_scramble; the world letter itself is not moved here. The
    /// letter o also has its rotation zeroed.
    /// </summary>
    private void PassScrambleToLetter(Letter letter, Vector3 letterPosition, float verticalCorrection)
	{
        letterPosition.y = VerticalPosition(letter, letterPosition) + verticalCorrection;
        letter.letterBehaviour.scramblerPosition = letterPosition;
		if (letter.thisLetter == "o")
		{
			letter.letterBehaviour.thisTransform.eulerAngles = Vector2.zero;
		}
		letter.animator.SetTrigger("pass_scramble");
	}

	/// <summary>
	/// Lays the upper row out rightward from the hero. The first letter goes just past the hero's
	/// right half width, at the height of firstLetterPosition. Each next letter is placed from the
	/// previous one using both letters' half widths and offsets, the 0.2 terms, and minus
	/// WordCraft.allowedWordsLetterDistance. With stackOnlast, the last letter instead keeps the
	/// previous x and is raised by one letter height. Every position goes through
	/// PassScrambleToLetter.
	/// </summary>
	private void RepositionWcLettersToRight(Vector3[] scrambleLetterPositions, bool stackOnlast)
	{
		for (int i = 0; i < scrambleLettersTransforms.Count; i++)
		{
			// Declared inside the loop, so a stacking correction applies only to the letter placed
			// in that iteration.
			float verticalCorrection = 0f;
			float bcSpaceLetterDistance = 0.2f;
			float lcWcSpaceBetweenLetters = wcHorizontalSpacing[i] + wcCenters[i] + bcSpaceLetterDistance;
			float wcSpaceBetweenLetters = 0f;
			if (i != scrambleLettersTransforms.Count - 1)
			{
				wcSpaceBetweenLetters = wcHorizontalSpacing[i + 1] + wcCenters[i + 1] - bcSpaceLetterDistance;
			}
			if (i == 0)
			{
				scrambleLetterPositions[i] = firstLetterPosition;
				HeroController hc = World.hero.GetComponent<HeroController>();
				scrambleLetterPositions[i].x = OnHerosRightHorizontalPosition(hc, i);
				PassScrambleToLetter(wcLetters[i], scrambleLetterPositions[i], verticalCorrection);
			}
			if (i != scrambleLettersTransforms.Count - 1)
			{
				scrambleLetterPositions[i + 1] = scrambleLetterPositions[i];
				if (stackOnlast && i == scrambleLettersTransforms.Count - 2)
				{
					verticalCorrection = wcLetters[i].letterBehaviour.halfscale.y * 2f;
				}
				else
				{
                    scrambleLetterPositions[i + 1].x += lcWcSpaceBetweenLetters + wcSpaceBetweenLetters - WordCraft.allowedWordsLetterDistance;
				}
				PassScrambleToLetter(wcLetters[i + 1], scrambleLetterPositions[i + 1], verticalCorrection);
			}
		}
	}

	/// <summary>
	/// Places the lower row after the upper row. Its first letter sits remainingLetterDistanceToWc
	/// (5) to the right of the last upper letter, and the rest chain rightward. With stackOnLast,
	/// every later letter keeps the first one's x and is raised by (i + 1) heights of the first
	/// upper letter, so in a column of three the second and third rise 1 and 2 heights. The
	/// positions array from the upper pass must already be filled.
	/// </summary>
	private void RepositionRemainingWcLettersToRight(Vector3[] scrambleLetterPositions, Vector3[] remainingLetterPositions, float remainingLetterDistanceToWc, bool stackOnLast)
	{
		float verticalCorrection = 0f;
		if (remainingLettersTransforms.Count == 1)
		{
			remainingLetterPositions[0] = scrambleLetterPositions[scrambleLetterPositions.Length - 1];
			remainingLetterPositions[0].x += remainingLetterDistanceToWc;
			PassScrambleToLetter(remainingWcLetters[0], remainingLetterPositions[0], verticalCorrection);
		}
		else if (remainingLettersTransforms.Count > 1)
		{
			for (int i = 0; i < remainingLettersTransforms.Count - 1; i++)
			{
				float lcWcSpaceBetweenLetters = remainingLettersSpacing[i] + remainingLettersCenter[i];
				float wcSpaceBetweenLetters = remainingLettersSpacing[i + 1] + remainingLettersCenter[i + 1];
				if (i == 0)
				{
					remainingLetterPositions[i] = scrambleLetterPositions[scrambleLetterPositions.Length - 1];
					remainingLetterPositions[i].x += remainingLetterDistanceToWc;
					PassScrambleToLetter(remainingWcLetters[i], remainingLetterPositions[i], verticalCorrection);
				}
				if (stackOnLast)
				{
					remainingLetterPositions[i + 1] = scrambleLetterPositions[scrambleLetterPositions.Length - 1];
					remainingLetterPositions[i + 1].x = remainingLetterPositions[0].x;
					verticalCorrection = wcLetters[0].letterBehaviour.halfscale.y * 2f * (i + 1);
				}
				else
				{
					remainingLetterPositions[i + 1] = remainingLetterPositions[i];
					remainingLetterPositions[i + 1].x += lcWcSpaceBetweenLetters + wcSpaceBetweenLetters - WordCraft.allowedWordsLetterDistance;
				}
				PassScrambleToLetter(remainingWcLetters[i + 1], remainingLetterPositions[i + 1], verticalCorrection);
			}
		}
	}

	/// <summary>
	/// x of a letter placed against the hero's left side: the hero's x minus the hero's half width
	/// and the letter's first-trigger half width, plus that trigger's x offset.
	/// </summary>
	private float OnHerosLeftHorizontalPosition(HeroController heroController, int i)
	{
		return heroController.thisTransform.position.x - heroController.heroHalfWidth - wcLetters[i].triggersHalfSize[0].x + wcLetters[i].wcTriggers[0].offset.x;
	}

	/// <summary>
	/// x of a letter placed against the hero's right side, built from the same terms with the half
	/// widths added.
	/// </summary>
	private float OnHerosRightHorizontalPosition(HeroController heroController, int i)
	{
		return heroController.thisTransform.position.x + heroController.heroHalfWidth + wcLetters[i].triggersHalfSize[0].x + wcLetters[i].wcTriggers[0].offset.x;
	}

	/// <summary>
	/// Mirror of RepositionWcLettersToRight. The last upper letter goes against the hero's left
	/// side and the row is built leftward down to index 0; with stackOnFirst, the first letter is
	/// stacked on the second.
	/// </summary>
	private void RepositionWcLettersToLeft(Vector3[] scrambleLetterPositions, bool stackOnFirst)
	{
		for (int i = scrambleLettersTransforms.Count - 1; i >= 0; i--)
		{
			float verticalCorrection = 0f;
			float bcSpaceLetterDistance = 0.2f;
			float lcWcSpaceBetweenLetter = wcHorizontalSpacing[i] - wcCenters[i] - bcSpaceLetterDistance;
			float wcSpaceBetweenLetters = 0f;
			if (i != 0)
			{
				wcSpaceBetweenLetters = wcHorizontalSpacing[i - 1] + wcCenters[i - 1] + bcSpaceLetterDistance;
			}
			if (i == scrambleLettersTransforms.Count - 1)
			{
				scrambleLetterPositions[i] = firstLetterPosition;
				HeroController hc = World.hero.GetComponent<HeroController>();
				scrambleLetterPositions[i].x = OnHerosLeftHorizontalPosition(hc, i);
				PassScrambleToLetter(wcLetters[i], scrambleLetterPositions[i], verticalCorrection);
			}
			if (i != 0)
			{
				scrambleLetterPositions[i - 1] = scrambleLetterPositions[i];
				if (stackOnFirst && i == 1)
				{
					verticalCorrection = wcLetters[i].letterBehaviour.halfscale.y * 2f;
				}
				else
				{
					scrambleLetterPositions[i - 1].x -= lcWcSpaceBetweenLetter + wcSpaceBetweenLetters - WordCraft.allowedWordsLetterDistance;
				}
				PassScrambleToLetter(wcLetters[i - 1], scrambleLetterPositions[i - 1], verticalCorrection);
			}
		}
	}

	/// <summary>
	/// Mirror for the lower row. It is placed remainingLetterDistanceToWc to the left of the first
	/// upper letter and built from its last letter leftward. When stacking, the letter at i - 1 is
	/// raised by i letter heights.
	/// </summary>
	private void RepositionRemainingWcLettersToLeft(Vector3[] scrambleLetterPositions, Vector3[] remainingLetterPositions, float remainingLetterDistanceToWc, bool stackOnFirst)
	{
		float verticalCorrection = 0f;
		if (remainingLettersTransforms.Count == 1)
		{
			remainingLetterPositions[remainingLettersTransforms.Count - 1] = scrambleLetterPositions[0];
			remainingLetterPositions[remainingLettersTransforms.Count - 1].x -= remainingLetterDistanceToWc;
			PassScrambleToLetter(remainingWcLetters[remainingLettersTransforms.Count - 1], remainingLetterPositions[remainingLettersTransforms.Count - 1], verticalCorrection);
		}
		else if (remainingLettersTransforms.Count > 1)
		{
			for (int i = remainingLettersTransforms.Count - 1; i > 0; i--)
			{
				float lcWcSpaceBetweenLetter = remainingLettersSpacing[i] - remainingLettersCenter[i];
				float wcSpaceBetweenLetters = remainingLettersSpacing[i - 1] + remainingLettersCenter[i - 1];
				if (i == remainingLettersTransforms.Count - 1)
				{
					remainingLetterPositions[i] = scrambleLetterPositions[0];
					remainingLetterPositions[i].x -= remainingLetterDistanceToWc;
					PassScrambleToLetter(remainingWcLetters[i], remainingLetterPositions[i], verticalCorrection);
				}
				if (stackOnFirst)
				{
					remainingLetterPositions[i - 1] = scrambleLetterPositions[0];
					remainingLetterPositions[i - 1].x = remainingLetterPositions[remainingLettersTransforms.Count - 1].x;
					verticalCorrection = wcLetters[0].letterBehaviour.halfscale.y * 2f * i;
				}
				else
				{
					remainingLetterPositions[i - 1] = remainingLetterPositions[i];
					remainingLetterPositions[i - 1].x -= lcWcSpaceBetweenLetter + wcSpaceBetweenLetters - WordCraft.allowedWordsLetterDistance;
				}
				PassScrambleToLetter(remainingWcLetters[i - 1], remainingLetterPositions[i - 1], verticalCorrection);
			}
		}
	}

	/// <summary>
	/// Approximate width of the lower row: the last upper letter's half width plus 0.2, plus twice
	/// every lower-row half width, plus 1.
	/// </summary>
	float SpaceNeededForRemainingLetters(float lastLetterSpacing)
	{
        float length = lastLetterSpacing + 0.2f;
		for (int i = 0; i < remainingLettersSpacing.Count; i++)
		{
            length += remainingLettersSpacing[i] * 2;
        }
        length += 1f;
		return length;
	}

    /// <summary>
    /// True when a ray cast along direction from the last upper letter hits wallLayerMask within
    /// the word's length plus the room the lower row needs.
    /// </summary>
    bool WallHit(Vector3 lastScrambleLetterPosition, float lastLetterSpacing, int direction, float wordLength)
	{
		Vector3 newPosition = new Vector3(lastScrambleLetterPosition.x + direction, lastScrambleLetterPosition.y, lastScrambleLetterPosition.z);
        float spaceNeededForRemainingLetters = remainingLettersTransforms.Count > 0 ? SpaceNeededForRemainingLetters(lastLetterSpacing) : lastLetterSpacing;
        Transform wallHit = Rays.RayHit(lastScrambleLetterPosition, newPosition, spaceNeededForRemainingLetters + wordLength, wallLayerMask, true);
        return wallHit ? true : false;
	}

	/// <summary>
	/// Distance between the centres of the first and last upper copies.
	/// </summary>
	float ScramBleWordLength()
	{
		return scrambleLettersTransforms[scrambleLettersTransforms.Count - 1].position.x - scrambleLettersTransforms[0].position.x;
	}

	/// <summary>
	/// Estimates the width of the passed word. It sums the upper trigger widths, less twice
	/// allowedWordsLetterDistance for each letter after the first and less half the last width. It
	/// then adds the lower row, counting the first letter at half width and the others less the
	/// same overlap, plus 0.5, plus the gap when a lower row exists. Three upper letters 1 wide, a
	/// distance of 0.1 and no lower row give 1 + 0.8 + 0.8 - 0.5 + 0.5 = 2.6.
	/// </summary>
	float GetScrambledWidth(float middleDistance)
	{
        float width = 0f;

		for (int i = 0; i < wcLetters.Count; i++)
		{
			width += wcLetters[i].wcTriggers[0].size.x - (i == 0 ? 0f : WordCraft.allowedWordsLetterDistance * 2f);
			if (i == wcLetters.Count - 1)
			{
				width -= wcLetters[i].wcTriggers[0].size.x / 2f;
			}
		}
		for (int i = 0; i < remainingWcLetters.Count; i++)
		{
            width += i == 0 ? (remainingWcLetters[i].wcTriggers[0].size.x) / 2f : (remainingWcLetters[i].wcTriggers[0].size.x - WordCraft.allowedWordsLetterDistance * 2f);
        }
        width += 0.5f + (remainingWcLetters.Count > 0 ? middleDistance : 0f);
        return width;
	}

	/// <summary>
	/// Horizontal distance from firstLetterPosition to the first wall along rayDirection, or 100
	/// when nothing is hit within 100 units.
	/// </summary>
	float DistanceToNextWall(int rayDirection)
	{
		float distance = 100f;
        RaycastHit2D wallHit = Rays.CastRay(firstLetterPosition, new Vector2(firstLetterPosition.x + rayDirection, firstLetterPosition.y), distance, wallLayerMask);
		if (wallHit)
		{
			distance = Mathf.Abs(firstLetterPosition.x - wallHit.point.x);
		}
		return distance;
	}

	float DistanceToRightWall()
	{
		return DistanceToNextWall(1);
	}

	float DistanceToLeftWall()
	{
		return DistanceToNextWall(-1);
	}


	/// <summary>
	/// Moves the hero to half a unit from the given x, on the side given by direction. Letter
	/// placement reads the hero's position, so this call comes before it.
	/// </summary>
	void RepositionHero(float firstLetterPosition, int direction)
	{
		Vector3 heroPosition = myHeroController.transform.position;
		heroPosition.x = firstLetterPosition + 0.5f * direction;
		myHeroController.transform.position = heroPosition;
	}

    /// <summary>
    /// True when a WSPositionerConfigurator exists and either uses no bounding box or contains the
    /// hero.
    /// </summary>
    bool PositionerApplys()
    {
        bool positionerApplys = false;
        WSPositionerConfigurator wsPC = FindObjectOfType<WSPositionerConfigurator>();
        if (wsPC != null)
        {
            if (!wsPC.useBoundingBox || (wsPC.useBoundingBox && wsPC.HeroIsInBoundingBox()))
            {
                positionerApplys = true;
            }
        }
        return positionerApplys;
    }

    /// <summary>
    /// Chooses where the passed word goes and hands each letter its target. When a
    /// WSPositionerConfigurator applies, it fixes the start x and the direction. Otherwise, the
    /// word is built on the hero's side where the letters were if its estimated width fits before
    /// the wall there, or on the other side if it fits there. If neither fits, the start is pulled
    /// back from the wall and the hero is moved beside it. The lower row is stacked into a column
    /// when the width still does not fit.
    /// </summary>
    private void PassScrambleToWc()
	{
        bool fullDebug = false;
        GetHeroController();
		Vector3[] scrambleLetterPositions = new Vector3[scrambleLettersTransforms.Count];
		Vector3[] remainingLetterPositions = new Vector3[remainingLettersTransforms.Count];

		// Letters go kinematic without colliders before targets are handed out; CancelScramble
		// turns their physics back on.
		EnableWcLettersColliders(false);

		float remainingLetterDistanceToWc = 5f; // blank space between a scrambled letter and a remaining letter
        float widhtWithRemaining = GetScrambledWidth(remainingLetterDistanceToWc);
        float distanceToRightWall = DistanceToRightWall();
        float distanceToLeftWall = DistanceToLeftWall();

        if (PositionerApplys())
        {
            WSPositionerConfigurator wsPC = FindObjectOfType<WSPositionerConfigurator>();
            // Moving the start x makes the wall distances measured above stale, so the stacking
            // test below calls DistanceToRightWall or DistanceToLeftWall again from the new x.
            firstLetterPosition.x = wsPC.thisTransform.position.x;
            if (wsPC.positioningDirection == WSPositionerConfigurator.PositioningDirections.RIGHT)
            {
                RepositionHero(firstLetterPosition.x, -1);
                RepositionWcLettersToRight(scrambleLetterPositions, false);
                RepositionRemainingWcLettersToRight(scrambleLetterPositions, remainingLetterPositions, remainingLetterDistanceToWc, (widhtWithRemaining < DistanceToRightWall()) ? false : true);
            }
            else
            {
                RepositionHero(firstLetterPosition.x, 1);
                RepositionWcLettersToLeft(scrambleLetterPositions, false);
                RepositionRemainingWcLettersToLeft(scrambleLetterPositions, remainingLetterPositions, remainingLetterDistanceToWc, (widhtWithRemaining < DistanceToLeftWall()) ? false : true);
            }
        }
        else if (!HeroIsOnRight())
        {
            if (widhtWithRemaining < distanceToRightWall)
            {
                if (fullDebug) { Debug.Log("hero not on right and no right wall hit"); }
                RepositionWcLettersToRight(scrambleLetterPositions, false);
                RepositionRemainingWcLettersToRight(scrambleLetterPositions, remainingLetterPositions, remainingLetterDistanceToWc, false);
            }
            else if (widhtWithRemaining < distanceToLeftWall)
            {
                if (fullDebug) { Debug.Log("hero not on right and no left wall hit"); }
                RepositionWcLettersToLeft(scrambleLetterPositions, false);
                RepositionRemainingWcLettersToLeft(scrambleLetterPositions, remainingLetterPositions, remainingLetterDistanceToWc, false);
            }
			else
			{
                if (fullDebug) { Debug.Log("hero not on right and repositioning first letter"); }
                // Pulls the start left so the word ends 1 unit short of the right wall, but no
                // closer than 1 unit to the left wall and never rightward. With x 0, the right
                // wall 3 away, the left wall 10 away and a width of 5, clamp(0 + 3 - 5 - 1, -9, 0)
                // gives -3.
                firstLetterPosition.x = Mathf.Clamp(firstLetterPosition.x + distanceToRightWall - widhtWithRemaining - 1f, firstLetterPosition.x - distanceToLeftWall + 1f,
                firstLetterPosition.x);
                RepositionHero(firstLetterPosition.x, -1);
                RepositionWcLettersToRight(scrambleLetterPositions, false);
                RepositionRemainingWcLettersToRight(scrambleLetterPositions, remainingLetterPositions, remainingLetterDistanceToWc, (widhtWithRemaining < DistanceToRightWall()) ? false : true);
            }
        }
        else
        {
            if (widhtWithRemaining < distanceToLeftWall)
            {
                if (fullDebug) { Debug.Log("hero on right and no left wall hit"); }
                RepositionWcLettersToLeft(scrambleLetterPositions, false);
                RepositionRemainingWcLettersToLeft(scrambleLetterPositions, remainingLetterPositions, remainingLetterDistanceToWc, false);
            }
            else if (widhtWithRemaining < distanceToRightWall)
            {
                if (fullDebug) { Debug.Log("hero on right and no right wall hit"); }
                RepositionWcLettersToRight(scrambleLetterPositions, false);
                RepositionRemainingWcLettersToRight(scrambleLetterPositions, remainingLetterPositions, remainingLetterDistanceToWc, false);
            }
            else
            {
                if (fullDebug) { Debug.Log("hero on right and repositioning first letter"); }
                // Mirror case: the start is pushed right so the leftward word ends 1 unit inside
                // the left wall, capped 1 unit short of the right wall and never moved left.
                firstLetterPosition.x = Mathf.Clamp(firstLetterPosition.x - distanceToLeftWall + widhtWithRemaining + 1f, firstLetterPosition.x,
                firstLetterPosition.x + distanceToRightWall - 1f);
                RepositionHero(firstLetterPosition.x, 1);
                RepositionWcLettersToLeft(scrambleLetterPositions, false);
                RepositionRemainingWcLettersToLeft(scrambleLetterPositions, remainingLetterPositions, remainingLetterDistanceToWc, (widhtWithRemaining < DistanceToLeftWall()) ? false : true);
            }
        }
    }

	/// <summary>
	/// Fires vanish on the first-child animator of every spawned copy.
	/// </summary>
	private void VanishScrambleLetters()
	{
		foreach (GameObject letter in scrambleLetters)
		{
			Transform firstChild = letter.transform.GetChild(0);
			Animator anim = firstChild.GetComponent<Animator>();
			anim.SetTrigger("vanish");
		}
	}

	/// <summary>
	/// Ends the pass by clearing passingScramble and returning each frozen segment letter to
	/// normal: dynamic unless it is fixed, with colliders and repositionOnTouch back on.
	/// </summary>
	private static void EnableLettersOnTop()
	{
		passingScramble = false;

		foreach (LetterBehaviour lb in letterBehavioursOnTop)
		{
            if (!lb.absoluteFixed)
            {
                lb.MakeDynamic();
            }
            lb.enableColliders = true;
			lb.repositionOnTouch = true;
		}
	}

    /// <summary>
    /// True when both rows read as they did at spawn and the search pulled in no letters from other
    /// rows. It also stores the current upper word in scrambleWord. Call it before CancelScramble
    /// clears remainingWcLetters.
    /// </summary>
    public static bool ScramblerContentNotChanged()
    {
        scrambleWord = GetWord(wcLetters);
        return (startScrambleWord == scrambleWord && startRemainingWord == GetWord(remainingWcLetters) && !mLettersAbove);
    }

    /// <summary>
    /// With a non-empty upper row, the word is passed: targets are handed out, the copies vanish,
    /// and the scrambler is cancelled 0.8 seconds later. With an empty upper row there is nothing
    /// to place, so it cancels at once and plays the cancel sound.
    /// </summary>
    private void PassScramble()
	{
		if (scrambleLettersTransforms.Count != 0)
		{
			PlayPassScrambleSound();
			PassScrambleToWc();
            // words can receive scrambled letters after a set amount of time -- We need to make sure if a letter was attached to the scramble
            // it does not activate while the scramble is playing
            StartCoroutine(	Wait.CallMethod(1f, () => { EnableLettersOnTop(); }));
			VanishScrambleLetters();
			StartCoroutine(WaitAndCancelScramble());
		}
		else
		{
			EnableScramblerCanvas(false);
			CancelScramble();
			PlayCancelScrambleSound();
		}
	}

	/// <summary>
	/// Hides the canvas after 0.2 seconds and cancels 0.6 seconds after that, both in scaled time.
	/// </summary>
	IEnumerator WaitAndCancelScramble()
	{
		yield return new WaitForSeconds(0.2f);
		EnableScramblerCanvas(false);
		yield return new WaitForSeconds(0.6f);
		CancelScramble();
	}

	public static void DisableHintSystem()
	{
		if (HintSystem.Instance)
		{
			HintSystem.Instance.DisableHintSystem();
		}
	}

	private void StartScramble()
	{
		scramble = true;
		DisableHintSystem();
    }


    /// <summary>
    /// Tears a scramble down. It clears the flags, resumes hints and destroys every copy. For all
    /// WordCraft letters not in an animation container, it turns colliders back on and makes
    /// non-fixed ones dynamic; it then switches off each letter's wc collider. Finally it drops the
    /// row lists and the selection, disables the scramble camera and releases the frozen segment
    /// letters. It needs letterBehavioursOnTop from an earlier GetScrambleLetters.
    /// </summary>
    public static void CancelScramble ()
	{
		WordCraft.usingScrambler = false;
		scramble = false;
		if (HintSystem.Instance)
		{
			HintSystem.Instance.EnableHintSystem();
		}

		if (scrambleLetters != null)
		{
			for (int i = 0; i < scrambleLetters.Count; i++)
			{
				Destroy(scrambleLetters[i]);
			}
		}

        if (remainingLettersTransforms != null)
        {
            for (int i = 0; i < remainingLettersTransforms.Count; i++)
            {
                Destroy(remainingLettersTransforms[i].gameObject);
            }
        }

		for (int i = 0; i < WordCraft.letterScripts.Count; i++)
		{
			if (!WordCraft.letterScripts[i].letterBehaviour.letterIsInAnimationContainer)
			{
				WordCraft.letterScripts[i].letterBehaviour.enableColliders = true;
				if (WordCraft.letterScripts[i].letterBehaviour.thisRigisbody2D && !WordCraft.letterScripts[i].letterBehaviour.absoluteFixed)
				{
					WordCraft.letterScripts[i].letterBehaviour.thisRigisbody2D.isKinematic = false;
				}
			}
            WordCraft.letterScripts[i].letterBehaviour.ActivateWcCollider(false);
		}

        scrambleLetters = null;
		scrambleLettersTransforms = null;
		wcHorizontalSpacing = null;
		wcCenters = null;
		remainingWcLetters = null;
		remainingLettersTransforms = null;
		remainingLettersCenter = null;
		remainingLettersSpacing = null;
		scrambleCamera.enabled = false;

		selectionArray = null;
		selectionLettersArray = null;
		selectionSpacingArray = null;
		selectionCentersArray = null;
		scrambleIndex = 0;
		lowerArray = false;
		passScramble = false;
		EnableLettersOnTop();
	}

	/// <summary>
	/// Compares the hero's x with the first collected letter; a hero level with it counts as on the
	/// right. Needs allowedAsWsLetters to be non-empty.
	/// </summary>
	static bool HeroIsOnRight()
	{
		bool heroIsOnRight = true;
		if (World.hero.transform.position.x < allowedAsWsLetters[0].transform.position.x)
		{
			heroIsOnRight = false;
		}
		return heroIsOnRight;
	}

	private void GetHeroController()
	{
		if (myHeroController == null)
		{
			myHeroController = World.hero.GetComponent<HeroController>();
		}
	}

	/// <summary>
	/// Returns plus or minus scaleFactor: negative when the hero is on the right.
	/// </summary>
	private float NewCamHorizontalPosition()
	{
		float newPosition = scaleFactor;

		if (HeroIsOnRight())
		{
			newPosition = -scaleFactor;
		}

		return newPosition;
	}

	/// <summary>
	/// On the touch path, the camera is centred one unit above the word centre. Otherwise its local
	/// position is lerped from the origin toward 20 percent (1 - scaleFactor) of the word centre's
	/// offset from the main camera. A word centre 10 units to the right of the main camera
	/// therefore ends 2 units to the right at full zoom.
	/// </summary>
	private void OffsetScrambleCameraLocalPosition(float lerpIndex)
	{
		if (myClasses.PlatformIndependant.RunsOnNintendoPlatform() || touch.simulatingNintedoPlatform)
		{
            transform.position = new Vector3(wordCenter.x, wordCenter.y + 1, transform.position.z);
        }
		else
		{
			Vector3 startPos = transform.localPosition;
            float zoodFactor = (1f - scaleFactor);
            Vector2 endPos = new Vector2((wordCenter.x - mainCamera.transform.position.x) * zoodFactor, (wordCenter.y - mainCamera.transform.position.y) * zoodFactor);
            startPos = Vector3.Lerp(new Vector3(0f, 0f, startPos.z), new Vector3(endPos.x, endPos.y, startPos.z), lerpIndex);
			transform.localPosition = startPos;
		}
	}

	/// <summary>
	/// The background's alpha follows the zoom from 0 to 0.1.
	/// </summary>
	private void LightenUpBackground(float lerpIndex)
	{
		Color color = whiteBackground.color;
		color.a = Mathf.Lerp(0, 0.1f, lerpIndex);
		whiteBackground.color = color;
	}

	/// <summary>
	/// Starts a lerp on the copy. NormalScramble ignores input while the selected copy's
	/// lerpingLetter is set.
	/// </summary>
	private static void PassLerpValuesToLetter(WsLetter wsLetter, Vector3 startPosition, Vector3 endPosition, bool pseudoRotationScale, float scaleMagnitudeIndex)
	{
		wsLetter.startPosition = startPosition;
		wsLetter.endPosition = endPosition;
		wsLetter.lerpingLetter = true;
		wsLetter.pseudoRotationScale = pseudoRotationScale;
        wsLetter.scaleMagnitudeIndex = scaleMagnitudeIndex;
	}

	/// <summary>
	/// Places the neighbour at i + direction beside letter i, using the same half-width and offset
	/// terms and the same 0.1 overlap as SpaceOutArray, with all signs flipped when direction is
	/// -1. The expression i + 1 * direction equals i + direction. Positions are set directly,
	/// without a lerp.
	/// </summary>
	void RepositionLetter(int i, int direction)
	{
		Vector3 scrambleLetterPosition = scrambleLettersTransforms[i].transform.position;
		scrambleLetterPosition.x = scrambleLetterPosition.x + ((wcHorizontalSpacing[i] * direction) + (wcCenters[i] * direction)
															  + (wcHorizontalSpacing[i + 1 * direction] * direction) + (wcCenters[i + 1 * direction] * -direction) - 0.1f * direction);
		scrambleLettersTransforms[i + direction].transform.position = scrambleLetterPosition;
	}

	/// <summary>
	/// Spreads the upper copies outward from the middle one, whose position serves as the anchor.
	/// With five copies, index 2 stays, 1 and then 0 are placed leftward, and 3 and then 4
	/// rightward. With four, index 2 is placed right of 1, then 0 left of 1 and 3 right of 2. With
	/// two, the copy farther from the hero is placed against the other.
	/// </summary>
	void SpaceOutLetters()
	{
		int scrambleListLength = scrambleLettersTransforms.Count;
		if (scrambleListLength % 2 != 0)
		{
			int middleIndex = scrambleListLength / 2;
			for (int i = middleIndex; i > 0; i--)
			{
				RepositionLetter(i, -1);
			}
			for (int i = middleIndex; i < scrambleLettersTransforms.Count - 1; i++)
			{
				RepositionLetter(i, 1);
			}
		}
		else
		{
			if (scrambleListLength > 2)
			{
				int middleIndex = (scrambleListLength) / 2 - 1;
				RepositionLetter(middleIndex, 1);
				for (int i = middleIndex; i > 0; i--)
				{
					RepositionLetter(i, -1);
				}
				for (int i = middleIndex + 1; i < scrambleLettersTransforms.Count - 1; i++)
				{
					RepositionLetter(i, 1);
				}
			}
			else
			{
				if (HeroIsOnRight())
				{
					RepositionLetter(1, -1);
				}
				else
				{
					RepositionLetter(0, 1);
				}
			}
		}

	}

    /// <summary>
    /// Performs one zoom step. Leaving 0 toward 1 spaces the copies and starts the scramble. The
    /// index then moves by deltaTime times scaleSpeed and is clamped, so at 60 frames per second
    /// and speed 10 a full zoom takes six frames. The scramble camera's size is lerped from the
    /// main camera's size (30 on the touch path) to targetScale, and the background fades with it.
    /// Reaching 0 while zooming out either passes or cancels the scramble, and resumes the frozen
    /// asset's animator after 1 or 0 seconds.
    /// </summary>
    private void ZoomCameraIn(int direction)
    {
        // Nothing to do when the index already sits at the end this direction leads to.
        if ((direction == 1 && scaleIndex != 1) || (direction == -1 && scaleIndex != 0))
        {
            if (direction == 1 && scaleIndex == 0) //Using Scrambler because if statement is true if scaleIndex is going to 1 and is 0
            {
                SpaceOutLetters();
                StartScramble();
            }
            if (mScramblerActive)
            {
                scaleIndex = Mathf.Clamp(scaleIndex += Time.deltaTime * scaleSpeed * direction, 0f, 1f);
            }
            else
            {
                scaleIndex = Mathf.Clamp(scaleIndex += Time.deltaTime * scaleSpeed * direction, 0f, 1f);
            }
            float initialCameraSize = mainCamera.orthographicSize;
            if (myClasses.PlatformIndependant.RunsOnNintendoPlatform() || touch.simulatingNintedoPlatform)
            {
                initialCameraSize = 30;
            }
            scrambleCamera.orthographicSize = Mathf.Lerp(initialCameraSize, targetScale, scaleIndex); // scales in the contents of the world (the words)
            LightenUpBackground(scaleIndex);

            if (direction == -1 && scaleIndex == 0) //canceling scrambler because direction is -1 and scaleIndex is zero, meaning it's out of the loop
            {
                if (passScramble)
                {
                    PassScramble();
                    StartCoroutine(ActivateAssetAnimatorIn(1f, 1f));
                }
                else
                {
                    EnableScramblerCanvas(false);
                    CancelScramble();
                    StartCoroutine(ActivateAssetAnimatorIn(0f, 1f));
                }
            }
        }

        // The offset is also applied during tutorial camera lerps, even when no scramble is
        // running.
        if (scramble || lerpCameraForTutorial)
        {
            OffsetScrambleCameraLocalPosition(scaleIndex);
        }
    }

    public static void EnableScrambleCamera(bool condition)
	{
		scrambleCamera.enabled = condition;
	}

	public static void EnableGamePadIcon(bool condition)
	{
        wiiUGamePadIconAnimator.SetBool("on", condition);
	}

    static void SetInputSprites ()
    {
        if (MyInput.IsKeyboardInUse())
        {
            myInputImageSwitcher.SetKeyboardSprites();
        }
        else
        {
            myInputImageSwitcher.SetJoystickSprites();
        }
    }

	/// <summary>
	/// Starts or ends a scramble by setting the zoom direction; Update performs the transition.
	/// When starting, it enables the scramble camera and sets the zoom target to 4 on the touch
	/// path, or to 80 percent of the main camera's size otherwise. thisPassScramble can only turn
	/// passScramble on, so ending with false keeps an earlier request to pass.
	/// </summary>
	public static void SetupScramble(bool condition, bool thisPassScramble)
	{
        mScramblerActive = condition;
        if (thisPassScramble)
		{
			passScramble = thisPassScramble;
		}
		if (condition)
		{
			PlayActivateScramblerSound();
			EnableScrambleCamera(true);
			scaleIn = true;
            if (myClasses.PlatformIndependant.RunsOnNintendoPlatform() || staticSimulatingNintedoPlatform)
            {
                targetScale = 4;
            }
            else
            {
                targetScale = mainCamera.orthographicSize * scaleFactor;
            }
            SetInputSprites();
        }
        else
        {
            scaleIn = false;
        }
	}

	/// <summary>
	/// Swaps two neighbouring copies visually while keeping the pair's outer edges. With direction
	/// 1, a moved copy 1 wide at x 0 and a switched copy 2 wide at x 1.5 end at x 2.0 and x 0.5,
	/// and the pair still spans -0.5 to 2.5. The moved copy lerps with scale magnitude 1.5 and the
	/// other with 0.3.
	/// </summary>
	void RepositionLetters(Transform movedLetter, Transform switchedLetter, float movedLetterWidth, float switchedLetterWidth, int moveDirection)
	{
        Vector3 movedLetterFinalPosition = movedLetter.position;
        Vector3 switchedLetterFinalPosition = switchedLetter.position;

        movedLetterFinalPosition.x = switchedLetterFinalPosition.x + ((switchedLetterWidth - movedLetterWidth) / (2 * (moveDirection)));
        switchedLetterFinalPosition.x = movedLetter.position.x - ((switchedLetterWidth - movedLetterWidth)/ (2 * -(moveDirection)));
		
		PassLerpValuesToLetter(movedLetter.GetComponent<WsLetter>(), movedLetter.position, movedLetterFinalPosition, true, 1.5f);
		PassLerpValuesToLetter(switchedLetter.GetComponent<WsLetter>(), switchedLetter.position, switchedLetterFinalPosition, true, 0.3f);
	}

    /// <summary>
    /// Concatenates each letter's thisLetter; an empty list gives an empty string.
    /// </summary>
    static string GetWord(List<Letter> letterScripts)
    {
        string word = string.Empty;
        for (int i = 0; i < letterScripts.Count; i++)
        {
            word += letterScripts[i].thisLetter;
        }
        return word;
    }

    /// <summary>
    /// Moves the selected entry one step within all four selection lists. These are the active
    /// row's own lists, so the row's order changes. On the non-touch path, the two copies then swap
    /// positions, and the index follows the letter. The caller must keep scrambleIndex + direction
    /// within the row.
    /// </summary>
    void SwitchLetters(int direction)
	{
        #region MASTER ARRAYS

        Letter selectedLetter = selectionLettersArray[scrambleIndex];
        Transform selectedLetterTransform = selectionArray[scrambleIndex];
        float selectedLetterSpacing = selectionSpacingArray[scrambleIndex];
        float selectedLetterCenter = selectionCentersArray[scrambleIndex];

        int targetIndex = scrambleIndex + direction;

		selectionLettersArray.RemoveAt(scrambleIndex);
        selectionLettersArray.Insert(targetIndex, selectedLetter);

		selectionArray.RemoveAt(scrambleIndex);
        selectionArray.Insert(targetIndex, selectedLetterTransform);

        selectionSpacingArray.RemoveAt(scrambleIndex);
        selectionSpacingArray.Insert(targetIndex, selectedLetterSpacing);

        selectionCentersArray.RemoveAt(scrambleIndex);
        selectionCentersArray.Insert(targetIndex, selectedLetterCenter);
        #endregion

        if (!myClasses.PlatformIndependant.RunsOnNintendoPlatform() && !touch.simulatingNintedoPlatform)
		{
			// After the reorder, index scrambleIndex holds the neighbour that was displaced.
			RepositionLetters(selectedLetterTransform, selectionArray[scrambleIndex], selectedLetterSpacing * 2, selectionSpacingArray[scrambleIndex] * 2, direction);
		}
		scrambleIndex += direction;

		PlayMoveLetterSound();
	}

    /// <summary>
    /// Computes the shift applied to the lower row while copies are hidden. Hidden half widths on
    /// the right push the row right and those on the left push it left, which brings the visible
    /// part toward the centre; small per-letter corrections are then applied. Two hidden right
    /// copies of half width 0.5, with none on the left, give 1 - 2/30, about 0.93.
    /// </summary>
    static float AllOutOsMaskSpacings()
    {
        float totalOutSpacings = 0f;
        
        for (int i = 0; i < rightOutOfBoundsSpacings.Count; i++)
        {
            totalOutSpacings += rightOutOfBoundsSpacings[i];
        }

        for (int i = 0; i < leftOutOfBoundsSpacings.Count; i++)
        {
            totalOutSpacings -= leftOutOfBoundsSpacings[i];
        }

        totalOutSpacings -= rightOutOfBoundsSpacings.Count / 30f;
        totalOutSpacings += leftOutOfBoundsSpacings.Count / 15f;

        return totalOutSpacings;
    }

    /// <summary>
    /// No shift unless the lower row holds more than maxScrambleLetters copies.
    /// </summary>
    static float MaskBorderCorrection()
    {
        float maskBorderCorrection = 0f;
        if (remainingLettersTransforms.Count > maxScrambleLetters)
        {
            maskBorderCorrection = AllOutOsMaskSpacings();
        }
        return maskBorderCorrection;
    }

	/// <summary>
	/// Lays a row out around wordCenter.x. The first letter's trigger starts at the centre minus
	/// the sum of half widths plus 0.05, plus the mask shift when asked and a fixed 0.45. Each next
	/// trigger centre is the previous one plus both half widths minus 0.1, so neighbours overlap by
	/// 0.1. Two letters of half width 0.5 and offset 0 land at the centre and 0.9 to the right of
	/// it. Every letter except the touched one gets the row's y, a lerp from its old position, and
	/// its new position at once.
	/// </summary>
	static void SpaceOutArray(Transform[] transforms, float[] spacings, float[] centers, float yPosition, bool checkMaskBorders = false)
	{
        float correctionFactor = 0.45f;

        int transformsLength = transforms.Length;
		float lettersSpacing = 0f;
		float blankSpacing = 0.1f;
		float doBlankSpacing = blankSpacing / 2f;

		for (int i = 0; i < transformsLength; i++)
		{
			lettersSpacing += spacings[i];
		}

		Vector3[] remainingLetterPositions = new Vector3[transformsLength];
		for (int i = 0; i < transformsLength; i++)
		{
			remainingLetterPositions[i] = transforms[i].position;
            if (i == 0)
			{
                remainingLetterPositions[i].x = wordCenter.x - lettersSpacing + spacings[i] - centers[i] + doBlankSpacing + (checkMaskBorders ? MaskBorderCorrection() : 0f) + correctionFactor;
            }
			else
			{
                remainingLetterPositions[i].x = remainingLetterPositions[i - 1].x + spacings[i - 1] + centers[i - 1] + spacings[i] - centers[i] - blankSpacing;
            }

            if (transforms[i] != selectedLetter)
            {
                remainingLetterPositions[i].y = yPosition;
                PassLerpValuesToLetter(transforms[i].GetComponent<WsLetter>(), transforms[i].position, remainingLetterPositions[i], false, 1f);
                transforms[i].position = remainingLetterPositions[i];
            }
        }
	}

    /// <summary>
    /// Tolerance around a letter's x: half its half width while selecting, and zero while
    /// inserting.
    /// </summary>
    float Range (int i, float[] targetSpacing, bool justSelecting)
    {
        float range = targetSpacing[i] / 2f;
        if (!justSelecting)
        {
            range = 0f;
        }
        return range;
    }

    float NextRange(int i, Transform[] targetLetterArray, float[] targetSpacing, bool justSelecting)
    {
        float nextRange = 0f;
        if (targetLetterArray.Length < 1)
        {
            nextRange = (targetSpacing[i + 1] / 2f);
            if (!justSelecting)
            {
                nextRange = 0f;
            }
        }
        return nextRange;
    }

    void DebugCase(bool debug, string caseString)
    {
        if (debug)
        {
            Debug.Log(caseString);
        }
    }

    /// <summary>
    /// Finds where letter falls among targetLetterArray by x. While inserting, it returns the gap:
    /// 0 before the first letter, Length after the last, and i + 1 between letters i and i + 1.
    /// Inserting at x 1 into a row at -2, 0, 2 gives 2. While selecting, a letter whose tolerance
    /// contains x is chosen, and past the last letter the last index is returned. An empty array
    /// gives 0.
    /// </summary>
    int TargetIndex(Transform[] targetLetterArray, float[] targetSpacing, Transform letter, bool justSelecting)
	{
		int targetIndex = 0;

        bool debuggg = false;
		if (targetLetterArray.Length > 0)
		{
			for (int i = 0; i < targetLetterArray.Length; i++)
			{
                float range = Range(i, targetSpacing, justSelecting);
                float nextRange = NextRange(i, targetLetterArray, targetSpacing, justSelecting);
                if (justSelecting)
                {
                    if (letter.position.x > targetLetterArray[i].position.x - range)
                    {
                        if (letter.position.x < targetLetterArray[i].position.x + range)
                        {
                            DebugCase(debuggg, "index case 0");
                            targetIndex = i;
                            break;
                        }
                    }
                }
                if (i == 0)
				{
					if (letter.position.x <= targetLetterArray[i].position.x - range)
					{
                        DebugCase(debuggg, "index case 1");
                        break;
					}
				}

				if (i == 0)
				{
					if (letter.position.x <= targetLetterArray[i].position.x - range)
					{
                        DebugCase(debuggg, "index case 2");
                        break;
					}
				}

				if (i == 0 && targetLetterArray.Length == 1)
				{
					if (letter.position.x >= targetLetterArray[i].position.x + range)
					{
                        DebugCase(debuggg, "index case 3");
                        if (!justSelecting)
                        {
                            targetIndex = 1;
                        }
                        break;
					}
				}

                // Past the last letter: append when inserting, or pick the last letter when
                // selecting.
                if (i == targetLetterArray.Length - 1)
                {
                    if (letter.position.x >= targetLetterArray[i].position.x + range)
                    {
                        DebugCase(debuggg, "index case 4");
                        if (justSelecting)
                        {
                            targetIndex = targetLetterArray.Length - 1;
                        }
                        else
                        {
                            targetIndex = targetLetterArray.Length;
                        }
                        break;
                    }
                }

                if (i == (targetLetterArray.Length - 1))
				{
					if (letter.position.x <= targetLetterArray[i].position.x + range)
					{
                        DebugCase(debuggg, "index case 5");
                        //Perfoming the last pass scramble, before the last letter, to the inside of the word
                        if (justSelecting)
                        {
                            targetIndex = targetLetterArray.Length - 2;
                        }
                        else
                        {
                            targetIndex = targetLetterArray.Length - 1;
                        }
                        break;
					}
				}

                if (letter.position.x >= targetLetterArray[i].position.x + range)
				{
					if (letter.position.x < targetLetterArray[i + 1].position.x - nextRange)
					{
                        //this is the default index case, the index is positioned at the right of a letter in the words
                        DebugCase(debuggg, "index case 6");
                        targetIndex = i + 1;
						break;
					}
				}
			}
		}

		return targetIndex;
	}

	/// <summary>
	/// Moves only the copy's lerp target, not its transform.
	/// </summary>
	static void RepositionLetterVertically(Transform letter, float value)
	{
        WsLetter letterScript = letter.GetComponent<WsLetter>();
        letterScript.endPosition.y += value;
	}

	/// <summary>
	/// Sets out_of_bounds on the lower-row copy at letterIndex. forceOutOfBounds also fires
	/// force_out_of_bounds, which GetScrambleLetters uses for copies hidden as they spawn.
	/// </summary>
	static void GoToOutOfBounds(int letterIndex, bool condition, bool forceOutOfBounds)
	{
        Animator letterAnimator = remainingLettersTransforms[letterIndex].GetChild(0).GetComponent<Animator>();
        letterAnimator.SetBool("out_of_bounds", condition);
        if (forceOutOfBounds)
        {
            letterAnimator.SetTrigger("force_out_of_bounds");
        }
    }

    /// <summary>
    /// Hides the next lower-row copy from the left: with n copies already hidden there, that is
    /// index n. The left arrow turns on with the first one.
    /// </summary>
    static void AddToLeftOutOfBounds()
    {
        int newOutOfBoundsIndex = leftOutOfBoundsSpacings.Count;
        leftOutOfBoundsSpacings.Add(remainingLettersSpacing[newOutOfBoundsIndex]);
        GoToOutOfBounds(newOutOfBoundsIndex, true, false);
        if (leftOutOfBoundsSpacings.Count == 1)
        {
            ActivateOutOfBoundArrow(0, true);
        }
    }

    /// <summary>
    /// Hides the rightmost copy that is still visible: with 12 copies and 1 hidden on the right,
    /// that is index 12 - 1 - 1 = 10. The right arrow turns on with the first one.
    /// </summary>
    static void AddToRightOutOfBounds()
    {
        int newOutOfBoundsIndex = remainingLettersSpacing.Count - rightOutOfBoundsSpacings.Count - 1;
        rightOutOfBoundsSpacings.Insert(0, remainingLettersSpacing[newOutOfBoundsIndex]);
        GoToOutOfBounds(newOutOfBoundsIndex, true, false);
        if (rightOutOfBoundsSpacings.Count == 1)
        {
            ActivateOutOfBoundArrow(1, true);
        }
    }

    /// <summary>
    /// Runs after a copy joins an overflowing lower row. One copy is hidden on whichever side of
    /// the ws camera's x the incoming upper copy is on, so scrambleIndex must still refer to the
    /// upper row here.
    /// </summary>
    static void AddToOutOfBoundsArrays()
    {
        if (remainingLettersTransforms.Count > maxScrambleLetters)
        {
            if (scrambleLettersTransforms[scrambleIndex].position.x > wsCamera.transform.position.x)
            {
                AddToRightOutOfBounds();
            }
            else
            {
                AddToLeftOutOfBounds();
            }
        }
    }

    /// <summary>
    /// Moves the selected upper copy into the lower row at the gap below its x. When the upper row
    /// is full and the lower row holds ten or more, the gap is clamped to the visible part. The
    /// copy is added to the four lower-row lists and the hidden-copy bookkeeping is updated. It is
    /// then set to fade, ungrabbed and selected, moved down, and the lower row is laid out again.
    /// RemoveLetterFromScrambleLayers must follow to drop it from the upper lists. lowerArray is
    /// still false here, so the upper-row parameter names are written.
    /// </summary>
    void PutLetterIntoRemainingLettersArray()
	{
        int targetIndex = TargetIndex(remainingLettersTransforms.ToArray(), remainingLettersSpacing.ToArray(), scrambleLettersTransforms[scrambleIndex], false);

        if (scrambleLettersTransforms.Count == maxScrambleLetters && remainingLettersTransforms.Count >= maxScrambleLetters)
        {
            targetIndex = Mathf.Clamp(targetIndex, leftOutOfBoundsSpacings.Count, remainingLettersTransforms.Count - rightOutOfBoundsSpacings.Count - 1);
        }

		remainingLettersTransforms.Insert(targetIndex, scrambleLettersTransforms[scrambleIndex]);
		remainingLettersSpacing.Insert(targetIndex, wcHorizontalSpacing[scrambleIndex]);
		remainingLettersCenter.Insert(targetIndex, wcCenters[scrambleIndex]);
		remainingWcLetters.Insert(targetIndex, wcLetters[scrambleIndex]);
        AddToOutOfBoundsArrays();

        GotoFadeOut(remainingLettersTransforms[targetIndex], true);
		GoToGrabbed(remainingLettersTransforms[targetIndex], false);
		GotToSelected(remainingLettersTransforms[targetIndex], true);
		
        GoToWsUpperArray(remainingLettersTransforms[targetIndex], true);

		RepositionLetterVertically(scrambleLettersTransforms[scrambleIndex], scrambleAndRemainingSeparation); // 6.06f is the negative separation between scramble letters chain and the remaining ones
		SpaceOutArray(remainingLettersTransforms.ToArray(), remainingLettersSpacing.ToArray(), remainingLettersCenter.ToArray(), wordCenter.y + scrambleAndRemainingSeparation, true);
		PlayMoveLetterSound();
    }

    /// <summary>
    /// Reveals the innermost hidden left copy: after the pop, the count equals its index. The left
    /// arrow goes off when none remain.
    /// </summary>
    static void RemoveFromLeftOutOfBounds()
    {
        leftOutOfBoundsSpacings.RemoveAt(leftOutOfBoundsSpacings.Count - 1);
        GoToOutOfBounds(leftOutOfBoundsSpacings.Count, false, false);
        if (leftOutOfBoundsSpacings.Count == 0)
        {
            ActivateOutOfBoundArrow(0, false);
        }
    }

    /// <summary>
    /// Reveals the innermost hidden right copy: with 12 copies and 2 hidden, that is index 12 - 1 -
    /// 1 = 10 after the removal.
    /// </summary>
    static void RemoveFromRightOutOfBounds()
    {
        rightOutOfBoundsSpacings.RemoveAt(0);
        GoToOutOfBounds(remainingLettersTransforms.Count - rightOutOfBoundsSpacings.Count - 1, false, false);
        if (rightOutOfBoundsSpacings.Count == 0)
        {
            ActivateOutOfBoundArrow(1, false);
        }
    }

    /// <summary>
    /// Runs while the selected copy is still in the lower row. If the row overflows, one hidden
    /// copy is revealed, preferably on the same side of the camera as the selected copy and
    /// otherwise on the other side.
    /// </summary>
    static void RemoveFromOutOfBoundsArrays()
    {
        if (remainingLettersTransforms.Count > maxScrambleLetters)
        {
            if (remainingLettersTransforms[scrambleIndex].position.x > wsCamera.transform.position.x)
            {
                if (rightOutOfBoundsSpacings.Count > 0)
                {
                    RemoveFromRightOutOfBounds();
                }
                else
                {
                    RemoveFromLeftOutOfBounds();
                }
            }
            else
            {
                if (leftOutOfBoundsSpacings.Count > 0)
                {
                    RemoveFromLeftOutOfBounds();
                }
                else
                {
                    RemoveFromRightOutOfBounds();
                }
            }
        }
    }

    /// <summary>
    /// Moves the selected lower copy into the upper lists at targetIndex and reveals a hidden copy
    /// if needed. The copy is set unfaded, ungrabbed and selected (lowerArray is still true, so the
    /// remaining_ names are written), raised, and the upper row is laid out again.
    /// RemoveLettersFromRemainingArrays must follow while scrambleIndex still addresses the lower
    /// row.
    /// </summary>
    void PutLetterIntoScrambleArray(int targetIndex)
	{
        RemoveFromOutOfBoundsArrays();
		scrambleLettersTransforms.Insert(targetIndex, remainingLettersTransforms[scrambleIndex]);
        wcHorizontalSpacing.Insert(targetIndex, remainingLettersSpacing[scrambleIndex]);
        wcCenters.Insert(targetIndex, remainingLettersCenter[scrambleIndex]);
        wcLetters.Insert(targetIndex, remainingWcLetters[scrambleIndex]);

        GotoFadeOut(remainingLettersTransforms[scrambleIndex], false);
		GoToGrabbed(remainingLettersTransforms[scrambleIndex], false);
		GotToSelected(remainingLettersTransforms[scrambleIndex], true);
		
        RepositionLetterVertically(remainingLettersTransforms[scrambleIndex], -scrambleAndRemainingSeparation); // 6.06f is the negative separation between scramble letters chain and the remaining ones
		SpaceOutArray(scrambleLettersTransforms.ToArray(), wcHorizontalSpacing.ToArray(), wcCenters.ToArray(), wordCenter.y);
		PlayMoveLetterSound();
    }

    /// <summary>
    /// Drops the selected entry from all four upper-row lists and lays the upper row out again.
    /// </summary>
    void RemoveLetterFromScrambleLayers()
    {
        wcLetters.RemoveAt(scrambleIndex);
		scrambleLettersTransforms.RemoveAt(scrambleIndex);
		wcHorizontalSpacing.RemoveAt(scrambleIndex);
		wcCenters.RemoveAt(scrambleIndex);
        SpaceOutArray(scrambleLettersTransforms.ToArray(), wcHorizontalSpacing.ToArray(), wcCenters.ToArray(), wordCenter.y);
    }

    /// <summary>
    /// Lower-row counterpart: drops the entry from the four lower-row lists and lays that row out
    /// with the mask shift.
    /// </summary>
    void RemoveLettersFromRemainingArrays()
    {
        remainingWcLetters.RemoveAt(scrambleIndex);
		remainingLettersTransforms.RemoveAt(scrambleIndex);
		remainingLettersSpacing.RemoveAt(scrambleIndex);
		remainingLettersCenter.RemoveAt(scrambleIndex);
        SpaceOutArray(remainingLettersTransforms.ToArray(), remainingLettersSpacing.ToArray(), remainingLettersCenter.ToArray(), wordCenter.y + scrambleAndRemainingSeparation, true);
    }

    /// <summary>
    /// Fires alert on every animator under the full alert.
    /// </summary>
    static void GoToScramblerFullAlert()
    {
        foreach (Animator alert in scramblerIsFullAlertAnimators)
        {
            alert.SetTrigger("alert");
        }
    }

    /// <summary>
    /// Keeps the upper row within maxScrambleLetters after a copy has moved up. A neighbour of the
    /// new copy is moved down: the right one when the copy is at index 0, else the left one. The
    /// carried copy is then marked grabbed. With the copy at index 4, index 3 moves down and the
    /// carried copy shifts to 3, which is scrambleIndex after the step. At index 0, index 1 moves
    /// down and the pre-decrement returns the index to 0.
    /// </summary>
    void SwitchFromScrambleToRemaining()
    {
        int direction = (scrambleIndex == 0) ? 1 : -1;
        scrambleIndex += direction;
        PutLetterIntoRemainingLettersArray();
        RemoveLetterFromScrambleLayers();
        int grabbedIndex = (direction == 1) ? --scrambleIndex : scrambleIndex;
        GoToGrabbed(scrambleLettersTransforms[grabbedIndex], true);
        GoToWsUpperArray(scrambleLettersTransforms[grabbedIndex], false);
    }

	/// <summary>
	/// Handles directional input while a copy is carried. Left and right move it within its row. In
	/// the lower row the hidden ends are excluded, so with 12 copies and 2 hidden on the right it
	/// can move right only while scrambleIndex is below 9. Down moves it into the lower row, and up
	/// moves it into the upper row.
	/// </summary>
	private void SwitchLettersInArrays()
	{
		if (MyInput.DiferentialRightKeyDown() && scrambleIndex < (lowerArray ? selectionArray.Count - 1 - rightOutOfBoundsSpacings.Count : selectionArray.Count - 1))
		{
            SwitchLetters(1);
		}
		else if (MyInput.DiferentialLeftKeyDown() && scrambleIndex > (lowerArray ? leftOutOfBoundsSpacings.Count : 0))
		{
            SwitchLetters(-1);
		}
		else if (MyInput.DiferentialDownKeyDown() && !lowerArray)
		{
			selectionArray = remainingLettersTransforms;
            selectionLettersArray = remainingWcLetters;
            selectionSpacingArray = remainingLettersSpacing;
            selectionCentersArray = remainingLettersCenter;
            // The target gap is computed before the move, while the copy is still in the upper
            // row.
            int targetIndex = TargetIndex(remainingLettersTransforms.ToArray(), remainingLettersSpacing.ToArray(), scrambleLettersTransforms[scrambleIndex], false);
            PutLetterIntoRemainingLettersArray();
            RemoveLetterFromScrambleLayers();

            // Clamps to the visible part when the move left nine copies in the upper row and the
            // lower row overflowing.
            if (scrambleLettersTransforms.Count == maxScrambleLetters - 1 && remainingLettersTransforms.Count - 1 >= maxScrambleLetters)
            {
                targetIndex = Mathf.Clamp(targetIndex, leftOutOfBoundsSpacings.Count, remainingLettersTransforms.Count - 1 - rightOutOfBoundsSpacings.Count);
            }

            scrambleIndex = targetIndex;

            lowerArray = true;
		}
		else if (MyInput.DiferentialUpKeyDown() && lowerArray)
		{
			int targetIndex = TargetIndex(scrambleLettersTransforms.ToArray(), wcHorizontalSpacing.ToArray(), remainingLettersTransforms[scrambleIndex], false);
            PutLetterIntoScrambleArray(targetIndex);
            RemoveLettersFromRemainingArrays();
            selectionArray = scrambleLettersTransforms;
            selectionLettersArray = wcLetters;
            selectionSpacingArray = wcHorizontalSpacing;
            selectionCentersArray = wcCenters;
            scrambleIndex = targetIndex;
			lowerArray = false;
			// Moving up may exceed the upper-row limit, in which case one neighbour goes down.
			if (scrambleLettersTransforms.Count > maxScrambleLetters)
            {
                SwitchFromScrambleToRemaining();
            }
            else
            {
                GoToGrabbed(scrambleLettersTransforms[scrambleIndex], true);
                GoToWsUpperArray(scrambleLettersTransforms[scrambleIndex], false);
            } 
        }
	}

    /// <summary>
    /// Scrolls the hidden window of the lower row. Selecting the innermost hidden left copy reveals
    /// it and hides one on the right; selecting the first hidden right index does the reverse. With
    /// 12 copies and 2 hidden on the right, index 10 triggers the scroll.
    /// </summary>
    void CheckOutOfBoundLetters()
    {
        if (leftOutOfBoundsSpacings.Count > 0 && scrambleIndex == leftOutOfBoundsSpacings.Count - 1)
        {
            RemoveFromLeftOutOfBounds();
            AddToRightOutOfBounds();
            SpaceOutArray(remainingLettersTransforms.ToArray(), remainingLettersSpacing.ToArray(), remainingLettersCenter.ToArray(), wordCenter.y + scrambleAndRemainingSeparation, true);
        }
        else if (rightOutOfBoundsSpacings.Count > 0 && scrambleIndex == remainingLettersSpacing.Count - rightOutOfBoundsSpacings.Count)
        {
            RemoveFromRightOutOfBounds();
            AddToLeftOutOfBounds();
            SpaceOutArray(remainingLettersTransforms.ToArray(), remainingLettersSpacing.ToArray(), remainingLettersCenter.ToArray(), wordCenter.y + scrambleAndRemainingSeparation, true);
        }
    }

    /// <summary>
    /// Moves the selection by one within the active row, clamped to its ends, and scrolls the
    /// hidden window when needed.
    /// </summary>
    void SelectNextLetter(int direction)
	{
		GotToSelected(selectionArray[scrambleIndex], false);
		scrambleIndex = Mathf.Clamp(scrambleIndex + direction, 0, selectionArray.Count - 1);
        if (lowerArray && remainingLettersTransforms.Count > maxScrambleLetters)
        {
            CheckOutOfBoundLetters();
        }
		GotToSelected(selectionArray[scrambleIndex], true);
	}

	/// <summary>
	/// Handles input while nothing is carried. Left and right move the selection; down and up
	/// switch rows, choosing the letter nearest the current one's x. Switching rows needs a
	/// non-empty lower row, and going up also needs a non-empty upper row.
	/// </summary>
	private void SelectLetter()
	{
		if (MyInput.DiferentialRightKeyDown())
		{
            SelectNextLetter(1);
		}
		else if (MyInput.DiferentialLeftKeyDown())
		{
            SelectNextLetter(-1);
		}
		if (remainingLettersTransforms.Count > 0)
		{
			if (MyInput.DiferentialDownKeyDown() && !lowerArray)
			{
				selectionArray = remainingLettersTransforms;
                selectionLettersArray = remainingWcLetters;
                selectionSpacingArray = remainingLettersSpacing;
                selectionCentersArray = remainingLettersCenter;
				GotToSelected(scrambleLettersTransforms[scrambleIndex], false);
				scrambleIndex = TargetIndex(remainingLettersTransforms.ToArray(), remainingLettersSpacing.ToArray(), scrambleLettersTransforms[scrambleIndex], true);
                lowerArray = true;
				GotToSelected(selectionArray[scrambleIndex], true);
			}
			else if (MyInput.DiferentialUpKeyDown() && lowerArray && wcCenters.Count > 0)
			{
				GotToSelected(remainingLettersTransforms[scrambleIndex], false);
				scrambleIndex = TargetIndex(scrambleLettersTransforms.ToArray(), wcHorizontalSpacing.ToArray(), remainingLettersTransforms[scrambleIndex], true);
				selectionArray = scrambleLettersTransforms;
                selectionLettersArray = wcLetters;
                selectionSpacingArray = wcHorizontalSpacing;
                selectionCentersArray = wcCenters;
                lowerArray = false;
				GotToSelected(selectionArray[scrambleIndex], true);
			}
		}
	}

	/// <summary>
	/// Sets selected or remaining_selected on the copy's first-child animator, chosen by
	/// lowerArray.
	/// </summary>
	private static void GotToSelected(Transform letter, bool condition)
	{
        string selectionType = "selected";
        if (lowerArray)
        {
            selectionType = "remaining_selected";
        }
        Animator animator = letter.GetChild(0).GetComponent<Animator>();
		animator.SetBool(selectionType, condition);
	}

    private static void GoToWsUpperArray(Transform letter, bool condition)
    {
        Animator animator = letter.GetChild(0).GetComponent<Animator>();
        animator.SetBool("wsUpperArray", condition);
    }

    static void SetupDragAnimations(Transform letter)
	{
		letter.GetChild(0).GetComponent<Animator>().SetBool("dragScramble", true);
	}

	/// <summary>
	/// Same naming rule with grabbed and remaining_grabbed; the value is written only when it
	/// changes.
	/// </summary>
	private void GoToGrabbed(Transform letter, bool condition)
	{
        string grabType = "grabbed";
        if (lowerArray)
        {
            grabType = "remaining_grabbed";
        }
        Animator animator = letter.GetChild(0).GetComponent<Animator>();
        if (animator.GetBool(grabType) != condition)
        {
            animator.SetBool(grabType, condition);
        }
	}

    static void GotoFadeOut(Transform letter, bool condition)
    {
        Animator animator = letter.GetChild(0).GetComponent<Animator>();
        animator.SetBool("fade_out", condition);
    }

	/// <summary>
	/// Non-touch input, ignored while the selected copy is still moving. While the action key reads
	/// as pressed, input carries the copy; otherwise it moves the selection and the grab flag is
	/// cleared.
	/// </summary>
	private void NormalScramble()
	{
        if (!selectionArray[scrambleIndex].GetComponent<WsLetter>().lerpingLetter)
        {
            if (MyInput.ActionKeyPressed())
            {
                SwitchLettersInArrays();
                GoToGrabbed(selectionArray[scrambleIndex], true);
                GotToSelected(selectionArray[scrambleIndex], true);
            }
            else
            {
                SelectLetter();
                GoToGrabbed(selectionArray[scrambleIndex], false);
            }
        }
	}

    /// <summary>
    /// Runs in each LateUpdate during a scramble. Every copy other than the selected one loses all
    /// grab and selection flags, and the selected one loses the pair for the row it is not in. The
    /// copies are reached through the spawn lists, which cover both rows regardless of which row a
    /// copy is in now.
    /// </summary>
    void FixAnimatiorProblem()
    {
        for (int i = 0; i < scrambleLetters.Count; i++)
        {
            Animator letterAnimator = scrambleLetters[i].GetComponentInChildren<Animator>();

            if (scrambleLetters[i].transform != selectionArray[scrambleIndex])
            {
                letterAnimator.SetBool("grabbed", false);
                letterAnimator.SetBool("remaining_grabbed", false);
                letterAnimator.SetBool("selected", false);
                letterAnimator.SetBool("remaining_selected", false);
            }
            else
            {
                if (lowerArray)
                {
                    letterAnimator.SetBool("selected", false);
                    letterAnimator.SetBool("grabbed", false);
                }
                else
                {
                    letterAnimator.SetBool("remaining_selected", false);
                    letterAnimator.SetBool("remaining_grabbed", false);
                }
                
            }

            letterAnimator.SetBool("fadeOut", false);
        }
        for (int i = 0; i < remainingLetters.Count; i++)
        {
            Animator letterAnimator = remainingLetters[i].GetComponentInChildren<Animator>();

            if (remainingLetters[i].transform != selectionArray[scrambleIndex])
            {
                letterAnimator.SetBool("grabbed", false);
                letterAnimator.SetBool("remaining_grabbed", false);
                letterAnimator.SetBool("selected", false);
                letterAnimator.SetBool("remaining_selected", false);
            }
            else
            {

                if (lowerArray)
                {
                    letterAnimator.SetBool("selected", false);
                    letterAnimator.SetBool("grabbed", false);
                }
                else
                {
                    letterAnimator.SetBool("remaining_selected", false);
                    letterAnimator.SetBool("remaining_grabbed", false);
                }
            }
        }

    }

    /// <summary>
    /// Finds the touched copy in either row and sets lowerArray to match; returns 0 if the copy is
    /// in neither row.
    /// </summary>
    private int GetIndex()
    {
        int index = 0;

        if (scrambleLettersTransforms.Contains(selectedLetter))
        {
            index = scrambleLettersTransforms.IndexOf(selectedLetter);
            lowerArray = false;
        }
        else if (remainingLettersTransforms.Contains(selectedLetter))
        {
            index = remainingLettersTransforms.IndexOf(selectedLetter);
            lowerArray = true;
        }

        return index;
    }

    /// <summary>
    /// Point query at the touch position: a Physics2D raycast with zero direction on the
    /// reflection_letters layer. A hit tagged scramble_letter becomes the selected copy.
    /// </summary>
    void CheckScrambleLetterHit (Vector2 touchPosition)
    {
        Transform letterHit = Physics2D.Raycast(scrambleCamera.ScreenToWorldPoint(touchPosition), Vector2.zero, 10f, 1 << LayerMask.NameToLayer("reflection_letters")).transform;
        if (letterHit && letterHit.tag == "scramble_letter")
        {
            selectedLetter = letterHit;
            scrambleIndex = GetIndex();
            PlayPickUpLetterSound();
        }
    }

    void DragLetters()
    {
    }

    /// <summary>
    /// Touch reordering in the upper row. Once the dragged copy passes its right or left
    /// neighbour's x, the two swap in the lists and the row is laid out again, leaving the dragged
    /// copy where it is.
    /// </summary>
    void ScrambleSelectedLetter()
    {
        if (!lowerArray)
        {
            if (scrambleIndex >= 0 && scrambleIndex < scrambleLettersTransforms.Count - 1
                && selectedLetter.position.x >= scrambleLettersTransforms[scrambleIndex + 1].position.x)
            {
                SwitchLetters(1);
                SpaceOutArray(scrambleLettersTransforms.ToArray(), wcHorizontalSpacing.ToArray(), wcCenters.ToArray(), wordCenter.y);
            }
            else if (scrambleIndex <= scrambleLettersTransforms.Count - 1 && scrambleIndex > 0
                && selectedLetter.position.x < scrambleLettersTransforms[scrambleIndex - 1].position.x)
            {
                SwitchLetters(-1);
                SpaceOutArray(scrambleLettersTransforms.ToArray(), wcHorizontalSpacing.ToArray(), wcCenters.ToArray(), wordCenter.y);
            }
        }
    }
    /// <summary>
    /// Per-frame touch path; reordering runs only while a copy is held.
    /// </summary>
    void NintendoTouchScramble()
	{
		DragLetters();

		if (selectedLetter)
		{
            ScrambleSelectedLetter();
		}
	}

	/// <summary>
	/// Sets show on both instruction button animators.
	/// </summary>
	public static void ShowInstructionButtons(bool condition)
	{
		for (int i = 0; i < buttonsInstructions.Length; i++)
		{
			buttonsInstructions[i].SetBool("show", condition);
		}
	}

	/// <summary>
	/// Affects only the first instruction button, and writes show only when it changes.
	/// </summary>
	public static void ShowAcceptButton(bool condition)
	{
		if (buttonsInstructions[0].GetBool("show") != condition)
		{
			buttonsInstructions[0].SetBool("show", condition);
		}
	}

	public static void ShowButtonXTutorial(bool condition)
	{
		buttonX.SetBool("button_x_tutorial", condition);
	}

    public static void ActivateScramblerTutorial()
    {
        scramblerTutorialAnimator.gameObject.SetActive(true);
    }

    public static void DeactivateScramblerTutorialAnimation()
    {
        scramblerTutorialAnimator.SetBool("off", true);
    }

    public static void HideScramblerTutorialAnimation(bool condition)
    {
        scramblerTutorialAnimator.SetBool("hide", condition);
    }

    public static void RumbleGamePad()
    {
        byte[] data = new byte[12];
        for (int i = 0; i < data.Length; ++i)
        {
            data[i] = 0xFF;
        }
    }

	public static void ShowButtonX(bool condition, int scramblerUsedCount)
	{
		if (buttonX.GetBool("show") != condition)
		{
			buttonX.SetBool("show", condition);
		}
	}



	public static void TutorialPhaseAsSTart()
	{
		tutorialPhase = tutorialPhases.START;
	}

	public static bool TutorialPhaseIsSTart()
	{
		return tutorialPhase == tutorialPhases.START;
	}

	public static bool TutorialPhaseIsTutorialDone()
	{
		return tutorialPhase == tutorialPhases.TUTORIAL_DONE;
	}

	/// <summary>
	/// Passes the step to the canvas animator and plays the tooltip sound, then acts on the current
	/// tutorialPhase, which callers set separately from tutorialIndex.
	/// </summary>
	public static void GoThroughScramblerTutorial(int tutorialIndex)
	{
		wsCanvasAnimator.SetInteger("tutorialPhase", tutorialIndex);
		PlayToolTipSeenSound();
		switch (tutorialPhase)
		{
			case tutorialPhases.WS_HIGHLIGHT:
				buttonXMaster.GetChild(0).GetComponent<InputImageSwitcher>().enabled = false;
                SetInputSprites();
                ShowButtonXTutorial(false);
				break;
			case tutorialPhases.LT_HIGHLIGHT:
				EnableAllInstructionButtons(true);
				break;
			case tutorialPhases.TUTORIAL_DONE:
				GotToSelected(selectionArray[scrambleIndex], true);
				break;
		}
	}

	/// <summary>
	/// True only when the upper row reads exactly down.
	/// </summary>
	public static bool TutorialWordScrambled()
	{
		bool scramble = false;
		if (wcLetters.Count == 4)
		{
			string word = string.Empty;
			for (int i = 0; i < wcLetters.Count; i++)
			{
				word += wcLetters[i].thisLetter;
			}
			if (word.Equals("down"))
			{
				scramble = true;
			}
		}
		return scramble;
	}

	/// <summary>
	/// Fires ws_tooltip unless the canvas's current animation is toolTip, so the tooltip is not
	/// restarted.
	/// </summary>
	public static void HighLightTutorialRegion()
	{
		SimpleAnimationEvents ccs = wsCanvasAnimator.gameObject.GetComponent<SimpleAnimationEvents>();
		if (ccs.GetAnimationName() != "toolTip")
		{
			wsCanvasAnimator.SetTrigger("ws_tooltip");
		}
	}

	/// <summary>
	/// In chapter 0, while the tutorial word is being checked, marks the scrambler tutorial as not
	/// done.
	/// </summary>
	public static void ResetScramblerTutorial()
	{
		if (Menu.chapterNumber == 0 && checkingTutorialWord)
		{
			Menu.ScramblerTutorialDone(false);
		}
	}

    /// <summary>
    /// Animator whose speed ActivateAssetAnimatorIn restores when a scramble ends.
    /// </summary>
    public static void SetFreezeAssetAnimator(Animator myAnimator)
    {
        if (freezeAssetAnimator != myAnimator)
        {
            freezeAssetAnimator = myAnimator;
        }
    }

    /// <summary>
    /// Waits in scaled time, then sets the stored animator's speed if one has been stored.
    /// </summary>
    public static IEnumerator ActivateAssetAnimatorIn(float seconds, float speed)
    {
        yield return new WaitForSeconds(seconds);
        if (freezeAssetAnimator)
        {
            freezeAssetAnimator.speed = speed;
        }
    }

    /// <summary>
    /// The sound methods play fixed clip keys through the Audio component fetched in Start.
    /// </summary>
    public static void PlayScrambleTutorialSound()
    {
        audioScript.PlayAudio_Source_Audio("0-0");
    }

    static void PlayActivateScramblerSound()
    {
        audioScript.PlayAudio_Source_Audio("0-1");
    }

    public static void PlayPassScrambleSound()
    {
        audioScript.PlayAudio_Source_Audio("0-2");
    }

    public static void PlayCancelScrambleSound()
    {
        audioScript.PlayAudio_Source_Audio("0-5");
    }

    void PlayPickUpLetterSound()
    {
        audioScript.PlayAudio_Source_Audio("0-3");
    }

    public void PlayDropLetterSound()
    {
        audioScript.PlayAudio_Source_Audio("0-4");
    }

    static void PlayToolTipSeenSound()
    {
        audioScript.PlayAudio_Source_Audio("0-6");
    }

    static void PlayMoveLetterSound()
    {
        audioScript.PlayAudio_Source_Audio("0-7");
    }
}
