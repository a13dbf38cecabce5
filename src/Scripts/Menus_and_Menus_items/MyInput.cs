/*
 * Turns keyboard keys, joystick buttons and Input Manager axes into static yes/no queries for
 * gameplay and menus, held by the first MyInput instance. Start builds the key arrays with
 * keyboard keys in the low slots and spare slots at the end. Update picks the first usable
 * joystick name, and a change of name runs one per-controller setup method that fills those spare
 * slots and sets the axis names. Update and LateUpdate keep edge flags for the sticks and the
 * trigger axis so "Down" queries fire once per press, and the stick checks are limited to one per
 * frame until LateUpdate clears the guards. On a Nintendo platform most queries read the
 * WiiUInputDetector on the same GameObject instead.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using myClasses;

public class MyInput : MonoBehaviour {
	
	/// <summary>
	/// The first instance to run Awake is kept here, and any later one destroys its whole
	/// GameObject.
	/// </summary>
	private static MyInput mInstance;
	
	/// <summary>
	/// Each binding array has keyboard keys first and a spare slot at the end that a controller
	/// setup method fills. liftKeys, layDownKeys and jumpKeys use index 2, and most other arrays
	/// use index 1. A slot no setup has filled keeps the enum default, KeyCode.None.
	/// </summary>
	public static KeyCode[] liftKeys;
	public static KeyCode[] throwKeys;
	public static KeyCode[] layDownKeys;
	public static KeyCode[] actionKeys;
	public static KeyCode[] jumpKeys;
	public static KeyCode[] horizontalInputs;
	public static KeyCode[] verticalInputs;
	public static KeyCode[] menuActionKeys;
	public static KeyCode[] menuActivationKeys;
	public static KeyCode[] scrambleActivationKeys;
	public static KeyCode[] passScrambleKeys;
	public static KeyCode[] scrambleDeactivationKeys;
	public static KeyCode[] cancelSpawnsorKeys;
	public static KeyCode[] passSpawnsorLetterKeys;
	public static KeyCode[] applySpawnsorKeys;
	public static KeyCode[] removeSpawnsorLetterKeys;
	public static KeyCode[] grabLetterKeys;
	/// <summary>
	/// The single joystick button checked along with the hardcoded Escape key in MenuBackKeyDown.
	/// </summary>
	public static KeyCode menuBack;

	/// <summary>
	/// Absolute horizontal axis value from the previous HorizontalInput call. It is compared
	/// against the next call's value.
	/// </summary>
	static float lastHorizontalInput;
	/// <summary>
	/// Latches set when an axis passes the sensitivity and cleared when it falls back below it.
	/// They let a stick act like a button that goes down once.
	/// </summary>
	public static bool horizontalInputDownAlready;
	public static bool verticalInputDownAlready;
	/// <summary>
	/// Set in LateUpdate while the action axis reads -1 and cleared in Update once it reads 0 or
	/// more. ActionKeyDown therefore sees the trigger only in the first frame it reads -1.
	/// </summary>
	static bool actionKeyDownAlready;
	/// <summary>
	/// False means a trigger or grab-button release is still waiting to be reported by ActionKeyUp.
	/// Update clears it on raw -1, LateUpdate sets it on raw 1 and clears it while the grab key is
	/// held, and Update sets it when the grab key comes up.
	/// </summary>
	static bool actionInputUpAlready;

	/// <summary>
	/// Fetched in Start and read only on the Nintendo branches of the queries.
	/// </summary>
	static WiiUInputDetector wiiUInputDetector;
	
	/// <summary>
	/// Input Manager axis names. They are "NOTHING" until Start calls DefineInputAxes, and a
	/// controller setup can replace them later.
	/// </summary>
	public static string horizontalAxe;
	public static string verticalAxe;

	/// <summary>
	/// Trigger axis. The queries count an exact -1 as pressed.
	/// </summary>
	static string mActionAxisName = "Action";

	/// <summary>
	/// True only in the frame the stick first crosses the sensitivity. It is set by the Check*Input
	/// methods.
	/// </summary>
	static bool mControllerAxesPressed = false;
	static bool mControllerVerticalAxesPressed = false;
	/// <summary>
	/// Guards so each axis latch is evaluated at most once per frame. LateUpdate clears them.
	/// </summary>
	static bool mAlreadCheckedHorizontalInput;
	static bool mAlreadCheckedVerticalInput;
	/// <summary>
	/// inputTime is the sum of Update frame times. keyPressTime is the inputTime when
	/// removeSpawnsorLetterKeys[0] last went down.
	/// </summary>
	static float inputTime;
	static float keyPressTime;

	/// <summary>
	/// Guess at the last input device, updated every frame by CheckKeyboardControllerUseage. It
	/// starts as keyboard.
	/// </summary>
	static bool mKeyboardUsed = true;

	static bool mUsePS4Mapping = false;

	/// <summary>
	/// Name of the first joystick accepted by CheckControllerConnection. Empty means none has been
	/// accepted yet.
	/// </summary>
	static string mConnectedControllerName = string.Empty;

	void Awake () {
		if (mInstance != null) {
			Destroy (gameObject);
		}
		else {
			mInstance = this;
		}
	}

	/// <summary>
	/// DefinePCKeys must run before DefineInputAxes. Its SetupControllerInput call resets
	/// mUsePS4Mapping and returns early because no controller name is stored yet, so
	/// DefineInputAxes then picks the platform's default axes.
	/// </summary>
	void Start () {
		horizontalAxe = "NOTHING";
		verticalAxe = "NOTHING";
		mActionAxisName = "NOTHING";
		mConnectedControllerName = string.Empty;
		DefinePCKeys();
		DefineInputAxes();
		lastHorizontalInput = 0;
		horizontalInputDownAlready = false;
		actionKeyDownAlready = false;
		actionInputUpAlready = true;
		
		wiiUInputDetector = GetComponent<WiiUInputDetector>();
		inputTime = 0;
		keyPressTime = 0;
	}

	void Update () {
		// Detection runs first so any change of mapping applies to the rest of this frame's
		// checks.
		CheckControllerConnection ();

		// These calls set the once-per-frame guards, so later stick queries this frame reuse this
		// result.
		CheckHorizontalInput();
		CheckVerticalInput();
		CheckKeyboardControllerUseage();

		// Trace: frame 1 the axis reads -1, the flag is still false, ActionKeyDown returns true,
		// and LateUpdate sets the flag. Frame 2 the axis still reads -1, so the flag stays set and
		// ActionKeyDown returns false.
		if (actionKeyDownAlready && Input.GetAxis(mActionAxisName) >= 0) {
			actionKeyDownAlready = false;
		}

		if (actionInputUpAlready && Input.GetAxisRaw(mActionAxisName) == -1) {
			actionInputUpAlready = false;
		}

		// grabLetterKeys is null except under the RP2 mapping, which creates it.
		if (grabLetterKeys != null) {
			if (Input.GetKeyUp(grabLetterKeys[0])) {
				actionInputUpAlready = true;
			}
		}

		SetInputTime(Time.deltaTime);
    }

	public static MyInput GetInstance () {
		return mInstance;
	}

	/// <summary>
	/// Joystick slots with empty names are skipped. Only the first remaining acceptable name is
	/// used, because of the break. If no name qualifies, the stored name and mapping stay as they
	/// were.
	/// </summary>
	private void CheckControllerConnection () {
		string[] names = Input.GetJoystickNames();
		int i = 0;
			for (int x = 0; x < names.Length; x++)
			{
			if (names[x] == string.Empty) {
				i++;
				continue;
			}
			// The ASCII round trip turns any non-ASCII character into '?'. A name containing one
			// then differs from the original and is skipped.
			string s = System.Text.Encoding.ASCII.GetString(System.Text.Encoding.ASCII.GetBytes(names[x])); 
			if (s != names[x]) continue;
				// The mapping is rebuilt only when the accepted name changes, not every frame.
				if (names[x] != mConnectedControllerName) {
					mConnectedControllerName = names[x];
					Debug.Log ("Connected controller: " + mConnectedControllerName + " index: " + x);
					SetupControllerInput ();
				}
				break;
			}
	}

	public static void SetInputTime (float deltaTime) {
		inputTime += deltaTime;
	}

	/// <summary>
	/// This runs after every Update in the frame, so clearing the guards here makes the next
	/// frame's first query re-read the axes.
	/// </summary>
	void LateUpdate () {
		mAlreadCheckedHorizontalInput = false;
		mAlreadCheckedVerticalInput = false;
		
		// The flags are set at the end of the frame so that queries made during this frame still
		// saw the press as new.
		if (Input.GetAxisRaw (mActionAxisName) == 1) {
			actionInputUpAlready = true;
		}
		
		if (Input.GetAxis (mActionAxisName) == -1) {
			actionKeyDownAlready = true;
		}


		// Holding the grab button leaves a release pending for ActionKeyUp.
		if (grabLetterKeys != null) {
			if (Input.GetKey(grabLetterKeys[0]))
			{
				actionInputUpAlready = false;
			}
		}
	}

	private void DefineInputAxes () {
		// The PS4 branch leaves mActionAxisName unchanged.
		if (mUsePS4Mapping) {
			horizontalAxe = "PS4_HORIZONTAL";
			verticalAxe = "PS4_VERTICAL";
			return;
		}

		if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor) {
			horizontalAxe = "Horizontal_OSX";
			verticalAxe = "Vertical_OSX";
			mActionAxisName = "Action_OSX";
			Debug.Log ("Setup osx axis");
		} else {
			horizontalAxe = "Horizontal";
			verticalAxe = "Vertical";
			mActionAxisName = "Action";
		}
	}
	
	public static bool ThrowKeyDown () {
		var result = false;
		
		// On Nintendo the throw uses button A. Elsewhere throwKeys holds only Space and has no
		// controller slot.
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			if(wiiUInputDetector.DownButtonA){
				result = true;
			}
		}else{
			foreach(var key in throwKeys){
				if(Input.GetKeyDown(key)){
					result = true;
					break;
				}
			}
		}
		
		return result;
	}
	
	public static bool JumpKeyDown () {
		var result = false;
		
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			if(wiiUInputDetector.DownButtonB){
				result = true;
			}
		}else{
			foreach(var key in jumpKeys){
				if(Input.GetKeyDown(key)){
					result = true;
					break;
				}
			}
		}
		
		return result;
	}
	
	public static bool JumpKeyPressed () {
		var result = false;
		
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			if(wiiUInputDetector.PressedButtonB){
				result = true;
			}
		}else{
			foreach(var key in jumpKeys){
				if(Input.GetKey(key)){
					result = true;
					break;
				}
			}
		}
		
		return result;
	}

	public static bool JoystickJumpPressed () {
		// Reads only slot 2, the controller jump button set by the setup methods.
		return Input.GetKey(jumpKeys[2]);
	}
	
	public static bool LiftKeyPressed () {
		var result = false;
		
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			if(wiiUInputDetector.PressedButtonA){
				result = true;
			}
		}else{
			foreach(var key in liftKeys){
				if(Input.GetKey(key)){
					result = true;
					break;
				}
			}
		}
		
		return result;
	}

	public static bool GamePadLiftKeyDown () {
		// Reads only the controller slot of liftKeys.
		return Input.GetKeyDown(liftKeys[2]);
	}

	public static bool HorizontalKey () {
		bool isKeyPressed = false;
		foreach (var key in horizontalInputs) {
			if (Input.GetKey (key)) {
				isKeyPressed = true;
				break;
			}
		}
		
		return isKeyPressed;
	}
	
	public static bool HorizontalKeyPressed (string direction) {
		bool isKeyPressed = false;
		// Raw value must be exactly -1 or 1. Any other direction string logs an error and returns
		// false.
		float axe = Input.GetAxisRaw (MyInput.horizontalAxe);
		
		switch (direction) {
		case "left":
			if (axe == -1) {
				isKeyPressed = true;
			}
			break;
		case "right":
			if (axe == 1) {
				isKeyPressed = true;
			}
			break;
		default:
			Debug.Log ("error in MyInput.HorizontalKeyPressed case");
			break;
		}
		return isKeyPressed;
	}

	public static bool MoveAxesPressed () {
		var result = false;
		// Only full deflection counts. A raw reading such as 0.5 on both axes returns false.
		Vector2 axes = new Vector2(Input.GetAxisRaw(MyInput.horizontalAxe), Input.GetAxisRaw(MyInput.verticalAxe));
		if(axes.x == 1 || axes.x == -1 || axes.y == 1 || axes.y == -1){
			result = true;
		}
		return result;
	}
	
	/// <summary>
	/// Returns true while the absolute axis value is nonzero and not smaller than at the previous
	/// call. Example: 0.3 then 0.6 returns true, then 0.5 returns false. The stored value is shared
	/// by all callers, so each call compares against the last call made from anywhere.
	/// </summary>
	public static bool HorizontalInput () {
		
		bool filling = false;
		float currentHorizontalInput = Mathf.Abs (Input.GetAxis (MyInput.horizontalAxe));
		
		if ((currentHorizontalInput >= lastHorizontalInput) && (currentHorizontalInput != 0)) {
			filling = true;
		} 
		
		lastHorizontalInput = currentHorizontalInput;
		return filling;
	}

	public static bool LeftKeyDown () {
		var result = false;
		// Indices 0 and 2 of horizontalInputs are A and LeftArrow. Indices 1 and 3, used by the
		// Right methods, are D and RightArrow.
		if(Input.GetKeyDown(horizontalInputs[0]) || Input.GetKeyDown(horizontalInputs[2])){
			result = true;
		}
		return result;
	}
	
	public static bool LeftKeyPressed () {
		var result = false;
		if(Input.GetKey(horizontalInputs[0]) || Input.GetKey(horizontalInputs[2])){
			result = true;
		}
		return result;
	}
	
	public static bool RightKeyDown () {
		var result = false;
		if(Input.GetKeyDown(horizontalInputs[1]) || Input.GetKeyDown(horizontalInputs[3])){
			result = true;
		}
		return result;
	}
	
	public static bool RightKeyPressed () {
		var result = false;
		if(Input.GetKey(horizontalInputs[1]) || Input.GetKey(horizontalInputs[3])){
			result = true;
		}
		return result;
	}
	
	public static bool UpKeyDown () {
		var result = false;
		// Indices 0 and 2 of verticalInputs are W and UpArrow. Indices 1 and 3 are S and
		// DownArrow.
		if(Input.GetKeyDown(verticalInputs[0]) || Input.GetKeyDown(verticalInputs[2])){
			result = true;
		}
		return result;
	}
	
	public static bool DownKeyDown () {
		var result = false;
		if(Input.GetKeyDown(verticalInputs[1]) || Input.GetKeyDown(verticalInputs[3])){
			result = true;
		}
		return result;
	}
	
	public static bool IsKeyboardInUse () {
		return mKeyboardUsed;
	}
	
	/// <summary>
	/// Three checks in priority order set mKeyboardUsed, and if none applies the previous guess is
	/// kept. A key press counts as keyboard unless one of the 20 codes from JoystickButton0 upward
	/// went down. A stick crossing counts as controller unless a horizontal key was involved this
	/// frame. A fresh trigger press counts as controller unless an action key is held.
	/// </summary>
	public static void CheckKeyboardControllerUseage () {
		
		if(Input.anyKeyDown){
			mKeyboardUsed = true;
			for(int i = 0; i < 20; i++){
				if(Input.GetKeyDown(KeyCode.JoystickButton0 + i)){
					mKeyboardUsed = false;
					break;
				}
			}
		} else if (HorizontalAxeDown("right", 0.7f) || HorizontalAxeDown("left", 0.7f)) {
			mKeyboardUsed = false;
			for(int i = 0; i < horizontalInputs.Length; i++){
				if(Input.GetKey(horizontalInputs[i]) || Input.GetKeyUp((horizontalInputs[i])) || Input.GetKeyDown(horizontalInputs[i])){
					mKeyboardUsed = true;
					break;
				}
			}
		} else if(Input.GetAxis(mActionAxisName) == -1 && !actionKeyDownAlready) {
				mKeyboardUsed = false;
				for(int i = 0; i < actionKeys.Length; i++){
					if(Input.GetKey(actionKeys[i])){
						mKeyboardUsed = true;
						break;
					}
				}
		} 
	}
	
	/// <summary>
	/// True only in the crossing frame, not while the stick stays held.
	/// </summary>
	public static bool IsControllerAxesPressedThisFrame () {
		return mControllerAxesPressed;
	}
	
	
	public static bool AnyHorizontalInputPressed (){
		bool result = false;
		for(int i = 0; i < horizontalInputs.Length; i++){
			if(Input.GetKey(horizontalInputs[i])){
				result = true;
				break;
			}
		}
		return result;
	}
	
	
	public static bool AnyVerticalInputPressed () {
		bool result = false;
		for(int i = 0; i < verticalInputs.Length; i++){
			if(Input.GetKey(verticalInputs[i])){
				result = true;
				break;
			}
		}
		return result;
	}

	public static bool IsHorizontalInputPressedRight () {
		// Held keys count for as long as they are held, but the stick counts only in its crossing
		// frame.
		if (RightKeyPressed () || HorizontalAxeDown("right", 0.7f)) {
			return true;
		} else
			return false;
	}

	public static bool IsHorizontalInputPressedLeft () {
		if (LeftKeyPressed () || HorizontalAxeDown("left", 0.7f)) {
			return true;
		} else
			return false;
	}
	
	public static bool DiferentialRightKeyDown () {
		bool result = false;
		// Returns an edge from either source. The stick crossing counts only while no horizontal
		// key is held.
		if(RightKeyDown() || (!AnyHorizontalInputPressed() && HorizontalAxeDown("right", 0.7f))){
			result = true;
		}
		return result;
	}
	
	
	public static bool DiferentialLeftKeyDown () {
		bool result = false;
		if(LeftKeyDown() || (!AnyHorizontalInputPressed() && HorizontalAxeDown("left", 0.7f))){
			result = true;
		}
		return result;
	}
	
	public static bool DiferentialUpKeyDown () {
		bool result = false;
		// Direction 1 is the positive vertical axis and -1 the negative.
		if(UpKeyDown() || (!AnyVerticalInputPressed() && VerticalAxeDown(1, 0.7f))){
			result = true;
		}
		return result;
	}

	public static bool DiferentialDownKeyDown () {
		bool result = false;
		if(DownKeyDown() || (!AnyVerticalInputPressed() && VerticalAxeDown(-1, 0.7f))){
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Level check with no latch. With sensitivity 0.7, an axis value of 0.8 returns true for
	/// "right" on every frame it is held.
	/// </summary>
	public static bool HorizontalAxePressed (string direction, float sensitivity) {
		bool isKeyDown = false;
		
		float axe = Input.GetAxis(horizontalAxe);
		
		switch (direction) {
		case "right":
			if(axe > sensitivity){
				isKeyDown = true;
			}
			break;
		case "left":
			if(axe < -sensitivity){
				isKeyDown = true;
			}
			break;
		default:
			Debug.Log ("error in World.HorizontalAxeDown.switch");
			break;
		}
		return isKeyDown;
	}
	
	public static bool HorizontalAxeDown (string direction, float sensitivity) {
		// Updates the latch with a fixed 0.7, whatever sensitivity is passed in. If the latch was
		// already evaluated this frame, the guard makes this call do nothing.
		CheckHorizontalInput (0.7f);
		bool isKeyDown = false;

		float axe = Input.GetAxis(horizontalAxe);

		switch (direction) {
		case "right":
			if(axe > sensitivity){
				isKeyDown = true;
			}
			break;
		case "left":
			if(axe < -sensitivity){
				isKeyDown = true;
			}
			break;
		default:
			Debug.Log ("error in World.HorizontalAxeDown.switch");
			break;
		}
		// Needs both a crossing this frame and the axis beyond sensitivity in the asked direction.
		// Example: the axis goes from 0.2 to 0.9, so "right" is true in that frame and false in
		// the next frames while it stays at 0.9.
		return mControllerAxesPressed && isKeyDown;
	}
	
	public static void CheckHorizontalInput (float _sensitivity = 0.7f) {


		// The first call in a frame decides, and its sensitivity is the one used. Update makes
		// that call with the default 0.7.
		if(mAlreadCheckedHorizontalInput){
			return;
		}
		
		mAlreadCheckedHorizontalInput = true;
		
		float horizontal = Input.GetAxis(horizontalAxe);
		
		// When the latch is already set, the "pressed this frame" flag drops back to false, so it
		// stays true for a single frame.
		if(!horizontalInputDownAlready){
			if(horizontal > _sensitivity || horizontal < -_sensitivity){
				horizontalInputDownAlready = true;
				mControllerAxesPressed = true;
			}
		} else {
			mControllerAxesPressed = false;
		}
		
		// Falling below the sensitivity re-arms the latch. A value exactly equal to the
		// sensitivity neither triggers the latch nor re-arms it.
		if(Mathf.Abs (horizontal) < _sensitivity){
			horizontalInputDownAlready = false;
			mControllerAxesPressed = false;
		}
	}

	public static void CheckVerticalInput (float _sensitivity = 0.7f) {
		if (mAlreadCheckedVerticalInput) {
			return;
		}
		mAlreadCheckedVerticalInput = true;
		float vertical = Input.GetAxis (verticalAxe);
		
		if(!verticalInputDownAlready){
			if(vertical > _sensitivity || vertical < -_sensitivity){
				verticalInputDownAlready = true;
				mControllerVerticalAxesPressed = true;
			}
		} else {
			mControllerVerticalAxesPressed = false;
		}
		
		if(Mathf.Abs (vertical) < _sensitivity){
			verticalInputDownAlready = false;
			mControllerVerticalAxesPressed = false;
		}
	}
	
	public static bool VerticalAxeDown (int direction, float sensitivity) {
		CheckVerticalInput(0.7f);
		bool isKeyDown = false;
		// The comparison uses the raw axis, while the latch in CheckVerticalInput uses the
		// smoothed GetAxis value.
		float axe = Input.GetAxisRaw(verticalAxe);
		
		switch (direction) {
		case 1:
			if(axe > sensitivity){
				isKeyDown = true;
			}
			break;
		case -1:
			if(axe < -sensitivity){
				isKeyDown = true;
			}
			break;
		default:
			Debug.Log ("error in World.VerticalAxeDown.switch");
			break;
		}
		return isKeyDown && mControllerVerticalAxesPressed;
	}
	
	public static bool ActionKeyUp () {
		var result = false;
		
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			if(wiiUInputDetector.UpButtonZR){
				result = true;
			}
		}else{
			foreach(var key in actionKeys){
				if(Input.GetKeyUp(key)){
					result = true;
					break;
				}
			}
			
			// Reports a trigger release when the raw axis is 0 or more while a release is still
			// pending, meaning actionInputUpAlready was cleared earlier.
			if(Input.GetAxisRaw(mActionAxisName) >= 0 && !actionInputUpAlready) {
				result = true;
			}

			if(grabLetterKeys != null){
				if(Input.GetKeyUp(grabLetterKeys[0])){
					result = true;
				}
			}
		}
		
		return result;
	}
	
	public static bool ActionKeyDown () {
		var result = false;
		
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			if(wiiUInputDetector.DownButtonZR){
				result = true;
			}
		}else{
			foreach(var key in actionKeys){
				if(Input.GetKeyDown(key)){
					result = true;
					break;
				}
			}
			
			// The trigger counts only in its first frame at -1, because LateUpdate then sets
			// actionKeyDownAlready.
			if(Input.GetAxis(mActionAxisName) == -1 && !actionKeyDownAlready) {
				result = true;
			}

			if(grabLetterKeys != null){
				if(Input.GetKeyDown(grabLetterKeys[0])){
					result = true;
				}
			}
		}
		
		return result;
	}
	
	public static bool LayDownKeyPressed () {
		var result = false;
		// Uses GetKeyDown, so it is true only in the frame a key goes down. It has no Nintendo
		// branch.
		foreach(var key in layDownKeys){
			if(Input.GetKeyDown(key)){
				result = true;
				break;
			}
		}
		return result;
	}
	
	public static bool ActionKeyPressed () {
		var result = false;
		
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			if(wiiUInputDetector.PressedButtonZR){
				result = true;
			}
		}else{
			foreach(var key in actionKeys){
				if(Input.GetKey(key)){
					result = true;
					break;
				}
			}

			// Level check: true for as long as the trigger reads exactly -1.
			if (Input.GetAxis(mActionAxisName) == -1) {
				result = true;
			}

			if(grabLetterKeys != null) {
				if(Input.GetKey(grabLetterKeys[0])){
					result = true;
				}
			}
		}
		return result;
	}
	
	public static bool MenuActionKeyDown () {
		var result = false;
		
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			if(wiiUInputDetector.DownButtonA){
				result = true;
			}
		}else{
			foreach(var key in menuActionKeys){
				if(Input.GetKeyDown(key)){
					result = true;
					break;
				}
			}
		}
		
		return result;
	}
	
	public static bool MenuActionKeyPressed () {
		var result = false;
		
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			if(wiiUInputDetector.PressedButtonA){
				result = true;
			}
		}else{
			foreach(var key in menuActionKeys){
				if(Input.GetKey(key)){
					result = true;
					break;
				}
			}
		}
		return result;
	}

	public static bool EscKeyDown () {
		// Index 0 is Escape. Index 1, read by StartButtonDown, is the controller's start button.
		return Input.GetKeyDown(menuActivationKeys[0]);
	}

	public static bool StartButtonDown () {
		return Input.GetKeyDown(menuActivationKeys[1]);
	}
	
	public static bool MenuActivationKeyDown () {
		var result = false;
		
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			if(wiiUInputDetector.DownButtonPlus){
				result = true;
			}
		}else{
			foreach(var key in menuActivationKeys){
				if(Input.GetKeyDown(key)){
					result = true;
					break;
				}
			}
		}
		
		return result;
	}
	
	public static bool MenuActivationKeyPressed () {
		var result = false;
		
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			if(wiiUInputDetector.PressedButtonPlus){
				result = true;
			}
		}else{
			foreach(var key in menuActivationKeys){
				if(Input.GetKey(key)){
					result = true;
					break;
				}
			}
		}
		return result;
	}
	
	public static bool MenuBackKeyDown () {
		var result = false;
		
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			if(wiiUInputDetector.DownButtonB){
				result = true;
			}
		}else{
			// Escape always counts here, besides the mapped menuBack button.
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(menuBack)){
				result = true;
			}
		}
		
		return result;
	}
	
	public static bool ScrambleActivationDown () {
		var result = false;
		
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			if(wiiUInputDetector.DownButtonX){
				result = true;
			}
		}else{
			foreach(var key in scrambleActivationKeys){
				if(Input.GetKeyDown(key)){
					result = true;
					break;
				}
			}
		}
		
		return result;
	}
	
	public static bool PassScrambleKeyDown () {
		var result = false;
		
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			if(wiiUInputDetector.DownButtonA){
				result = true;
			}
		}else{
			foreach(var key in passScrambleKeys){
				if(Input.GetKeyDown(key)){
					result = true;
					break;
				}
			}
		}
		
		return result;
	}
	
	public static bool ScrambleDeactivationDown () {
		var result = false;
		
		if(PlatformIndependant.RunsOnNintendoPlatform()){
			// On Nintendo either B or X closes the scramble.
			if(wiiUInputDetector.DownButtonB || wiiUInputDetector.DownButtonX){
				result = true;
			}
		}else{
			foreach(var key in scrambleDeactivationKeys){
				if(Input.GetKeyDown(key)){
					result = true;
					break;
				}
			}
		}
		
		return result;
	}
	
	public static bool PassSpawnsorLetterDown () {
		var result = false;
		
		foreach(var key in passSpawnsorLetterKeys){
			if(Input.GetKeyDown(key)){
				result = true;
				break;
			}
		}
		
		return result;
	}

	/// <summary>
	/// A tap is a press and release less than 0.5 seconds apart in inputTime. Example: down at 10.0
	/// and up at 10.3 gives true, while up at 10.6 gives false. It must be called in the down frame
	/// too, or keyPressTime keeps an older value.
	/// </summary>
	public static bool RemoveSpawnsorLetterBoardKeyTapped () {
		bool result = false;
		if (Input.GetKeyDown(removeSpawnsorLetterKeys[0])) {
			keyPressTime = inputTime;
		}
		if (Input.GetKeyUp(removeSpawnsorLetterKeys[0]) && inputTime - keyPressTime < 0.5f) {
			result = true;
		}
		return result;
	}

	public static bool RemoveSpawnsorLetterJoyKeyDown () {
		return Input.GetKeyDown(removeSpawnsorLetterKeys[1]);
	}
	
	public static bool RemoveSpawnsorLetterKeyDown () {
		var result = false;
		
		foreach(var key in removeSpawnsorLetterKeys){
			if(Input.GetKeyDown(key)){
				result = true;
				break;
			}
		}
		
		return result;
	}

	public static bool CancelSpawnsorKeyDown () {
		var result = false;
		
		foreach(var key in cancelSpawnsorKeys){
			if(Input.GetKeyDown(key)){
				result = true;
				break;
			}
		}
		
		return result;
	}

	public static bool ApplySpawnsorKeyDown () {
		var result = false;
		
		foreach(var key in applySpawnsorKeys){
			if(Input.GetKeyDown(key)){
				result = true;
				break;
			}
		}
		
		return result;
	}

	/// <summary>
	/// With _allocateForController, each array gets extra trailing slots for controller buttons.
	/// scrambleDeactivationKeys gets two, and throwKeys and actionKeys get none.
	/// </summary>
	void DefinePCKeys (bool _allocateForController = true) {
		int addKey = 0;
		if (_allocateForController) {
			addKey = 1;
		}
		liftKeys = new KeyCode[2 + addKey];
		liftKeys[0] = KeyCode.W;
		liftKeys[1] = KeyCode.UpArrow;
		
		throwKeys = new KeyCode[1];
		throwKeys[0] = KeyCode.Space;
		
		layDownKeys = new KeyCode[2 + addKey];
		layDownKeys[0] = KeyCode.S;
		layDownKeys[1] = KeyCode.DownArrow;
		
		actionKeys = new KeyCode[1];
		actionKeys[0] = KeyCode.Space;
		
		jumpKeys = new KeyCode[2 + addKey];
		jumpKeys[0] = KeyCode.W;
		jumpKeys[1] = KeyCode.UpArrow;

		horizontalInputs = new KeyCode[4];
		horizontalInputs [0] = KeyCode.A;
		horizontalInputs [1] = KeyCode.D;
		horizontalInputs [2] = KeyCode.LeftArrow;
		horizontalInputs [3] = KeyCode.RightArrow;

		verticalInputs = new KeyCode[4];
		verticalInputs [0] = KeyCode.W;
		verticalInputs [1] = KeyCode.S;
		verticalInputs [2] = KeyCode.UpArrow;
		verticalInputs [3] = KeyCode.DownArrow;

		menuActivationKeys = new KeyCode[1 + addKey];
		menuActivationKeys[0] = KeyCode.Escape;
		
		menuActionKeys = new KeyCode[2 + addKey];
		menuActionKeys[0] = KeyCode.Return;
		
		scrambleActivationKeys = new KeyCode[1 + addKey];
		scrambleActivationKeys[0] = KeyCode.Return;
		
		passScrambleKeys = new KeyCode[1 + addKey];
		passScrambleKeys[0] = KeyCode.Return;
		
		scrambleDeactivationKeys = new KeyCode[1 + addKey * 2];
		scrambleDeactivationKeys[0] = KeyCode.Escape;
		
		passSpawnsorLetterKeys = new KeyCode[1 + addKey];
		passSpawnsorLetterKeys[0] = KeyCode.Space;
		
		removeSpawnsorLetterKeys = new KeyCode[1 + addKey];
		removeSpawnsorLetterKeys[0] = KeyCode.Space;

		applySpawnsorKeys = new KeyCode[1 + addKey];
		applySpawnsorKeys[0] = KeyCode.Return;

		cancelSpawnsorKeys = new KeyCode[1 + addKey];
		cancelSpawnsorKeys[0] = KeyCode.Escape;

		// menuBack defaults to JoystickButton1 until a controller mapping replaces it.
		if (_allocateForController) {
			menuBack = KeyCode.JoystickButton1;
			SetupControllerInput ();
		}
	}

	/// <summary>
	/// Clears the PS4 flag and the grab key before choosing a mapping, so neither carries over from
	/// an earlier controller. An empty name returns with the earlier slots and axis names left as
	/// they are.
	/// </summary>
	static void SetupControllerInput () {

		mUsePS4Mapping = false;
		grabLetterKeys = null;

		if (mConnectedControllerName == string.Empty) {
			return;
		}

		// Exact name matches are checked first. Any other name gets the mapping for the current
		// platform.
		if (mConnectedControllerName == "Wireless Controller") {
			Debug.Log ("Detected ps4 controller");
			mUsePS4Mapping = true;
			SetupControllerWindowsPS4 ();
		} else if (mConnectedControllerName == "Logitech Cordless RumblePad 2") {
			Debug.Log ("Detected Logitech Cordless RumblePad 2");
			SetupControllerWindowsRP2 ();
		} else {
			if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor) {
				SetupControllerOSX ();
			} else if (Application.platform == RuntimePlatform.LinuxPlayer) {
				SetupControllerLinux ();
			} else {
				SetupControllerWindows ();
			}
		}
	}

	/// <summary>
	/// Resets only the axis names to the defaults and leaves the key arrays untouched.
	/// </summary>
	static void DisableController () {
		Debug.Log ("DisableController");
		horizontalAxe = "Horizontal";
		verticalAxe = "Vertical";
		mActionAxisName = "Action";
	}

	static void SetupControllerOSX () {
		Debug.Log ("Setup osx mapping");
		liftKeys [2] = KeyCode.JoystickButton17;
		layDownKeys [2] = KeyCode.JoystickButton17;
		jumpKeys [2] = KeyCode.JoystickButton16;
		menuActivationKeys [1] = KeyCode.JoystickButton9;
		// KeyCode is a value type, so this copies the jump button as it is now. Later changes to
		// jumpKeys[2] do not reach menuActionKeys.
		menuActionKeys [1] = jumpKeys [2];
		scrambleActivationKeys [1] = KeyCode.JoystickButton19;
		passScrambleKeys [1] = KeyCode.JoystickButton16;
		scrambleDeactivationKeys [1] = KeyCode.JoystickButton19;
		scrambleDeactivationKeys [2] = KeyCode.JoystickButton17;
		passSpawnsorLetterKeys [1] = KeyCode.JoystickButton16;
		removeSpawnsorLetterKeys [1] = KeyCode.JoystickButton16;
		applySpawnsorKeys [1] = KeyCode.JoystickButton19;
		cancelSpawnsorKeys [1] = KeyCode.JoystickButton17;
		menuBack = KeyCode.JoystickButton17;
		
		horizontalAxe = "Horizontal_OSX";
		verticalAxe = "Vertical_OSX";
		mActionAxisName = "Action_OSX";
	}

	/// <summary>
	/// Uses the same button numbers as the Windows mapping but reads the trigger from the
	/// "Action_OSX" axis.
	/// </summary>
	static void SetupControllerLinux () {
		liftKeys[2] = KeyCode.JoystickButton1;
		layDownKeys[2] = KeyCode.JoystickButton1;
		jumpKeys[2] = KeyCode.JoystickButton0;
		menuActivationKeys[1] = KeyCode.JoystickButton7;
		menuActionKeys[1] = jumpKeys[2];
		scrambleActivationKeys[1] = KeyCode.JoystickButton3;
		passScrambleKeys[1] = KeyCode.JoystickButton0;
		scrambleDeactivationKeys[1] = KeyCode.JoystickButton3;
		scrambleDeactivationKeys[2] = KeyCode.JoystickButton1;
		passSpawnsorLetterKeys[1] = KeyCode.JoystickButton0;
		removeSpawnsorLetterKeys[1] = KeyCode.JoystickButton0;
		applySpawnsorKeys[1] = KeyCode.JoystickButton3;
		cancelSpawnsorKeys[1] = KeyCode.JoystickButton1;
		menuBack = KeyCode.JoystickButton1;
		
		horizontalAxe = "Horizontal";
		verticalAxe = "Vertical";
		mActionAxisName = "Action_OSX";
	}
	
	static void SetupControllerWindowsRP2 () {
		Debug.Log ("Setup RP2 mapping");
		liftKeys[2] = KeyCode.JoystickButton2;
		layDownKeys[2] = KeyCode.JoystickButton2;

		scrambleActivationKeys[1] = KeyCode.JoystickButton3;
		scrambleDeactivationKeys[1] = KeyCode.JoystickButton3;
		applySpawnsorKeys[1] = KeyCode.JoystickButton3;

		passSpawnsorLetterKeys[1] = KeyCode.JoystickButton1;
		removeSpawnsorLetterKeys[1] = KeyCode.JoystickButton1;

		cancelSpawnsorKeys[1] = KeyCode.JoystickButton2;

		jumpKeys[2] = KeyCode.JoystickButton1;
		menuBack = KeyCode.JoystickButton2;
		scrambleDeactivationKeys[2] = KeyCode.JoystickButton2;
		passScrambleKeys[1] = KeyCode.JoystickButton1;
		menuActionKeys[1] = jumpKeys[2];
		menuActivationKeys[1] = KeyCode.JoystickButton9;

		// This mapping reads the action from button 7 through grabLetterKeys, which feeds the
		// Action queries and the Update and LateUpdate flags.
		grabLetterKeys = new KeyCode[1];
		grabLetterKeys[0] = KeyCode.JoystickButton7;
		
		horizontalAxe = "Horizontal";
		verticalAxe = "Vertical";
		mActionAxisName = "NOTHING";
	}

	static void SetupControllerWindows () {
		Debug.Log ("Setup windows mapping");
		liftKeys[2] = KeyCode.JoystickButton1;
		layDownKeys[2] = KeyCode.JoystickButton1;
		jumpKeys[2] = KeyCode.JoystickButton0;
		menuActivationKeys[1] = KeyCode.JoystickButton7;
		menuActionKeys[1] = jumpKeys[2];
		scrambleActivationKeys[1] = KeyCode.JoystickButton3;
		passScrambleKeys[1] = KeyCode.JoystickButton0;
		scrambleDeactivationKeys[1] = KeyCode.JoystickButton3;
		scrambleDeactivationKeys[2] = KeyCode.JoystickButton1;
		passSpawnsorLetterKeys[1] = KeyCode.JoystickButton0;
		removeSpawnsorLetterKeys[1] = KeyCode.JoystickButton0;
		applySpawnsorKeys[1] = KeyCode.JoystickButton3;
		cancelSpawnsorKeys[1] = KeyCode.JoystickButton1;
		menuBack = KeyCode.JoystickButton1;
		
		
		horizontalAxe = "Horizontal";
		verticalAxe = "Vertical";
		mActionAxisName = "Action";

		// On Windows 10 with a controller name containing "Xbox One", the trigger is read from the
		// "Action_OSX" axis instead.
		if (SystemInfo.operatingSystem.Contains ("Windows 10") && mConnectedControllerName.Contains ("Xbox One")) {
			mActionAxisName = "Action_OSX";
		}
	}
	
	static void SetupControllerWindowsPS4 () {
		
		liftKeys[2] = KeyCode.JoystickButton2;
		layDownKeys[2] = KeyCode.JoystickButton2;
		jumpKeys[2] = KeyCode.JoystickButton1;
		menuActivationKeys[1] = KeyCode.JoystickButton9;
		menuActionKeys[1] = KeyCode.JoystickButton1;
		scrambleActivationKeys[1] = KeyCode.JoystickButton3;
		passScrambleKeys[1] = KeyCode.JoystickButton1;
		scrambleDeactivationKeys[1] = KeyCode.JoystickButton3;
		scrambleDeactivationKeys[2] = KeyCode.JoystickButton2;
		passSpawnsorLetterKeys[1] = KeyCode.JoystickButton1;
		removeSpawnsorLetterKeys[1] = KeyCode.JoystickButton1;
		applySpawnsorKeys[1] = KeyCode.JoystickButton3;
		cancelSpawnsorKeys[1] = KeyCode.JoystickButton2;
		menuBack = KeyCode.JoystickButton2;
		
		
		// The PS4 mapping uses its own three axis names, which the PS4 branch of DefineInputAxes
		// also sets for the two sticks.
		horizontalAxe = "PS4_HORIZONTAL";
		verticalAxe = "PS4_VERTICAL";
		mActionAxisName = "PS4_ACTION";
	}
}
