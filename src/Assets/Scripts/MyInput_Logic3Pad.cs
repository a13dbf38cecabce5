/*
 * Turns keyboard, joystick and axis state into game-level queries such as jump, lift, throw,
 * action and menu presses, as static methods any script can call. DefineKeys fills the key arrays
 * when an instance's Start runs, so the static queries need a started component in the scene;
 * before that the arrays are null. Several queries keep edge-detection state in static fields.
 * Update and LateUpdate track the "Action" axis so it can report single press and release events
 * like a button, and the axis-down helpers latch until the stick comes back toward centre.
 */
using UnityEngine;



public class MyInput_Logic3Pad : MonoBehaviour {

    /// <summary>
    /// The key sets are static and shared by every caller, and DefineKeys is the only place that
    /// assigns them.
    /// </summary>
    public static KeyCode[] liftKeys;
    public static KeyCode[] throwKeys;
    public static KeyCode[] actionKeys;
    public static KeyCode[] jumpKeys;
    public static KeyCode[] horizontalInputs;
    public static KeyCode[] menuActionKeys;
    public static KeyCode[] menuActivationKeys;
    public static KeyCode menuBack;
    
    /// <summary>
    /// Magnitude of the horizontal axis at the previous HorizontalInput call, used to tell whether
    /// the stick is still moving outward.
    /// </summary>
    static float lastHorizontalInput;
    /// <summary>
    /// Each latch is shared by both directions of its axis, so one tilt yields a single true from
    /// HorizontalAxeDown or VerticalAxeDown.
    /// </summary>
    public static bool horizontalInputDownAlready;
    public static bool verticalInputDownAlready;
    /// <summary>
    /// Set in LateUpdate once the smoothed Action axis reaches -1 and cleared in Update once it is
    /// back at zero or above, so ActionKeyDown reports the axis press on the first such frame only.
    /// </summary>
    static bool actionKeyDownAlready;
    /// <summary>
    /// Goes false in Update when the raw Action axis is -1 and becomes true again in LateUpdate
    /// only when the axis reads +1. ActionKeyUp fires while this is false and the axis is not
    /// negative.
    /// </summary>
    static bool actionInputUpAlready;
    
    void Start()
    {
        DefineKeys();
        
        lastHorizontalInput = 0;
        horizontalInputDownAlready = false;
        actionKeyDownAlready = false;
        // Starting true keeps ActionKeyUp from firing before the axis has ever been pressed.
        actionInputUpAlready = true;
    }

    void Update()
    {
        // The flag is cleared only while the axis is at or above zero, when ActionKeyDown cannot
        // fire from the axis anyway. During the Update phase it therefore still reflects the
        // previous frame's full press.
        if( actionKeyDownAlready && Input.GetAxis("Action") >= 0 )
            actionKeyDownAlready = false;
        if( actionInputUpAlready && Input.GetAxisRaw("Action") == -1 )
            actionInputUpAlready = false;
    }
    
    void LateUpdate()
    {
        if( Input.GetAxisRaw("Action") == 1)
            actionInputUpAlready = true;
        if( Input.GetAxis("Action") == -1 )
            actionKeyDownAlready = true;
    }
    
    /// <summary>
    /// Each key query returns true if any key in its array matches. throwKeys holds the same three
    /// keys as liftKeys, so throw and lift differ only in down versus held.
    /// </summary>
    public static bool ThrowKeyDown()
    {
        bool val = false;
        foreach( KeyCode i in throwKeys ) {
            if( Input.GetKeyDown(i) ) {
                val = true;
                break;
            }
        }
        return val;
    }
    
    public static bool JumpKeyDown()
    {
        bool val = false;
        foreach( KeyCode i in jumpKeys ) {
            if( Input.GetKeyDown(i) ) {
                val = true;
                break;
            }
        }
        return val;
    }
    
    public static bool JumpKeyPressed()
    {
        bool val = false;
        foreach( KeyCode i in jumpKeys ) {
            if( Input.GetKey(i) ) {
                val = true;
                break;
            }
        }
        return val;
    }
    
    /// <summary>
    /// Reads only the third jump key, which DefineKeys sets to the joystick button, so the keyboard
    /// jump keys are ignored here.
    /// </summary>
    public static bool JoystickJumpPressed()
    {
        return Input.GetKey(jumpKeys[2]);
    }
    
    public static bool LiftKeyPressed()
    {
        bool val = false;
        foreach( KeyCode i in liftKeys ) {
            if( Input.GetKey(i) ) {
                val = true;
                break;
            }
        }
        return val;
    }
    
    /// <summary>
    /// True while any of the four horizontal keys is held, whatever its direction; joystick axes
    /// are not checked.
    /// </summary>
    public static bool HorizontalKey()
    {
        bool val = false;
        foreach( KeyCode i in horizontalInputs ) {
            if( Input.GetKey(i) ) {
                val = true;
                break;
            }
        }
        return val;
    }
    
    /// <summary>
    /// The raw axis must be exactly -1 or +1, so a partly tilted stick does not count. Any
    /// direction other than "left" or "right" logs and returns false.
    /// </summary>
    public static bool HorizontalKeyPressed(string direction)
    {
        bool result = false;
        float axeValue;
        
        axeValue = Input.GetAxisRaw("Horizontal");
        
        switch(direction)
        {
            case "left":
                if( axeValue == -1 )
                    result = true;
                break;
            case "right":
                if( axeValue == 1 )
                    result = true;
                break;
            default:
                Debug.Log("error in MyInput.HorizontalKeyPressed case");
                break;
                
        }
        
        return result;
    }
    
    /// <summary>
    /// True when either raw axis is at full deflection in either direction.
    /// </summary>
    public static bool MoveAxesPressed()
    {
        bool result = false;
        Vector2 axes;
        
        axes = new Vector2( Input.GetAxisRaw("Horizontal"),Input.GetAxisRaw("Vertical"));
        
        if( axes.x == 1 || axes.x == -1 || axes.y == 1 || axes.y == -1 )
            result = true;
        
        return result;
    }
    
    /// <summary>
    /// Each call overwrites lastHorizontalInput, so more than one call per frame changes the
    /// answer. Example: magnitudes 0.3 then 0.5 give true, 0.5 then 0.4 give false, and 0 always
    /// gives false.
    /// </summary>
    public static bool HorizontalInput()
    {
        bool result = false;
        float axeValue;
        
        axeValue = Mathf.Abs(Input.GetAxis("Horizontal"));
        
        if(axeValue >= lastHorizontalInput && axeValue != 0)
            result = true;
        
        lastHorizontalInput = axeValue;
        
        return result;
    }

    /// <summary>
    /// Indices 0 and 2 are A and LeftArrow, and 1 and 3 are D and RightArrow, so the order in
    /// DefineKeys must stay as it is.
    /// </summary>
    public static bool LeftKeyDown()
    {
        bool result = false;
        
        
        
        if( Input.GetKeyDown(horizontalInputs[0]) || Input.GetKeyDown(horizontalInputs[2]) )
        {
            result = true;
        }
        
        return result;
    }
    
    public static bool RightKeyDown()
    {
        bool result = false;
        
        
        
        if( Input.GetKeyDown(horizontalInputs[1]) || Input.GetKeyDown(horizontalInputs[3]) )
        {
            result = true;
        }
        
        return result;
    }
    
    /// <summary>
    /// The latch sets when the smoothed axis passes 0.7 in the asked direction and clears only when
    /// its magnitude drops under 0.2. Example: 0.8 returns true once, later calls at 0.5 return
    /// false, and after a drop to 0.1 a new 0.8 returns true again. One latch serves both
    /// directions, so a right trigger also blocks left until the stick recentres.
    /// </summary>
    public static bool HorizontalAxeDown(string direction)
    {
        bool result = false;
        float axe;
        axe = Input.GetAxis("Horizontal");
        
        if( !horizontalInputDownAlready)
        {
            switch(direction)
            {
                case "right":
                
                    if( axe > 0.7f)
                    {
                        result = true;
                        horizontalInputDownAlready = true;
                    }
                    break;
                case "left":
                    if( axe < -0.7f)
                    {
                        result = true;
                        horizontalInputDownAlready = true;
                    }
                    
                    break;
                default:
                    Debug.Log("error in World.HorizontalAxeDown.switch");
                    break;
            }
        }
        
        if( Mathf.Abs(axe) < 0.2f)
        {
            horizontalInputDownAlready = false;
        }
        
        return result;
    }
    
    /// <summary>
    /// Uses the raw axis, so any non-zero value triggers, and the latch clears only when the axis
    /// reads exactly zero. Unknown directions log and return false.
    /// </summary>
    public static bool VerticalAxeDown( string direction)
    {
        bool result = false;
        float axe;
        axe = Input.GetAxisRaw("Vertical");
        
        if( !verticalInputDownAlready)
        {
            switch(direction)
            {
                case "up":
                
                    if( axe > 0 )
                    {
                        result = true;
                        verticalInputDownAlready = true;
                    }
                    break;
                case "down":
                    if( axe < 0 )
                    {
                        result = true;
                        verticalInputDownAlready = true;
                    }
                    
                    break;
                default:
                    Debug.Log("error in World.VerticalAxeDown.switch");
                    break;
            }
        }
        
        if( Mathf.Abs(axe) == 0)
        {
            verticalInputDownAlready = false;
        }
        
        return result;
    }

    /// <summary>
    /// Combines key releases with the Action axis. After the raw axis has been at -1, this returns
    /// true on every call while the axis is zero or positive, until LateUpdate sees +1 and sets
    /// actionInputUpAlready again.
    /// </summary>
    public static bool ActionKeyUp()
    {
        bool result = false;


        foreach( KeyCode key in actionKeys)
        {
            if( Input.GetKeyUp(key) )
            {
                result = true;
                break;
            }
        }
        
        if( Input.GetAxisRaw("Action") >= 0 && !actionInputUpAlready )
            result = true;

        return result;
    }

    public static bool ActionKeyDown()
    {
        bool result = false;


        foreach( KeyCode key in actionKeys)
        {
            if( Input.GetKeyDown(key) )
            {
                result = true;
                break;
            }
        }
        
        // The smoothed axis must reach exactly -1, so the axis press fires only at full deflection
        // and only while actionKeyDownAlready is still clear.
        if( Input.GetAxis("Action") == -1 && !actionKeyDownAlready)
            result = true;

        return result;
    }

    public static bool ActionKeyPressed()
    {
        bool result = false;

        foreach( KeyCode key in actionKeys)
        {
            if( Input.GetKey(key) )
            {
                result = true;
                break;
            }
        }
        
        // The held state has no latch, so every frame at full negative axis counts.
        if(Input.GetAxis("Action") == -1 )
            result = true;

        return result;
    }

    public static bool MenuActionKeyDown()
    {

        bool result = false;

        foreach( KeyCode key in menuActionKeys)
        {
            if( Input.GetKeyDown(key) )
            {
                result = true;
                break;
            }
        }

        return result;
    }

    public static bool MenuActivationKeyDown()
    {

        bool result = false;

        foreach( KeyCode key in menuActivationKeys)
        {
            if( Input.GetKeyDown(key) )
            {
                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// menuActionKeys[1] copies jumpKeys[2], so jumpKeys must be filled first. The joystick jump
    /// button also serves as menu confirm and as menuBack.
    /// </summary>
    void DefineKeys()
    {
        liftKeys = new KeyCode[3];
        liftKeys[0] = KeyCode.W;
        liftKeys[1] = KeyCode.UpArrow;
        liftKeys[2] = KeyCode.JoystickButton3;
        
        throwKeys = new KeyCode[3];
        throwKeys[0] = KeyCode.W;
        throwKeys[1] = KeyCode.UpArrow;
        throwKeys[2] = KeyCode.JoystickButton3;
        
        actionKeys = new KeyCode[2];
        actionKeys[0] = KeyCode.Space;
        actionKeys[1] = KeyCode.JoystickButton7;
        
        jumpKeys = new KeyCode[3];
        jumpKeys[0] = KeyCode.W;
        jumpKeys[1] = KeyCode.UpArrow;
        jumpKeys[2] = KeyCode.JoystickButton2;
        
        horizontalInputs = new KeyCode[4];
        horizontalInputs[0] = KeyCode.A;
        horizontalInputs[1] = KeyCode.D;
        horizontalInputs[2] = KeyCode.LeftArrow;
        horizontalInputs[3] = KeyCode.RightArrow;
        
        menuActivationKeys = new KeyCode[2];
        menuActivationKeys[0] = KeyCode.Escape;
        menuActivationKeys[1] = KeyCode.JoystickButton5;
        
        menuActionKeys = new KeyCode[2];
        menuActionKeys[0] = KeyCode.Return;
        menuActionKeys[1] = jumpKeys[2];
        
        menuBack = KeyCode.JoystickButton2;
    }

}
