/*
 * Polls five GamePad buttons once per frame in Update and stores the results in private flags that
 * other scripts read through the getter-only properties instead of querying Input themselves.
 */
using UnityEngine;

public class WiiUInputDetector : MonoBehaviour {

    /// <summary>
    /// Down flags are true only for the one frame the button went down; a script whose Update runs
    /// before this one in that frame reads the previous frame's value.
    /// </summary>
    bool downButtonA;
    public bool DownButtonA
    {
        get
        {
            return downButtonA;
        }
    }

    bool downButtonB;
    public bool DownButtonB
    {
        get
        {
            return downButtonB;
        }
    }

    /// <summary>
    /// Pressed flags stay true on every frame the button is held, including the first.
    /// </summary>
    bool pressedButtonB;
    public bool PressedButtonB
    {
        get
        {
            return pressedButtonB;
        }
    }

    bool pressedButtonA;
    public bool PressedButtonA
    {
        get
        {
            return pressedButtonA;
        }
    }

    /// <summary>
    /// ZR is the only button with a release flag, true only on the frame it comes up; X has just
    /// the down flag.
    /// </summary>
    bool upButtonZR;
    public bool UpButtonZR
    {
        get
        {
            return upButtonZR;
        }
    }

    bool downButtonZR;
    public bool DownButtonZR
    {
        get
        {
            return downButtonZR;
        }
    }

    bool pressedButtonZR;
    public bool PressedButtonZR
    {
        get
        {
            return pressedButtonZR;
        }
    }

    bool downButtonPlus;
    public bool DownButtonPlus
    {
        get
        {
            return downButtonPlus;
        }
    }

    bool pressedButtonPlus;
    public bool PressedButtonPlus
    {
        get
        {
            return pressedButtonPlus;
        }
    }

    bool downButtonX;
    public bool DownButtonX
    {
        get
        {
            return downButtonX;
        }
    }    

    // The Wii U GamePad's buttons as the engine's joystick buttons: A 0, B 1, X 2, ZR 7, Plus 9.
    void Update()
    {
        downButtonA = Input.GetKeyDown(KeyCode.JoystickButton0);
        pressedButtonA = Input.GetKey(KeyCode.JoystickButton0);
        downButtonB = Input.GetKeyDown(KeyCode.JoystickButton1);
        pressedButtonB = Input.GetKey(KeyCode.JoystickButton1);
        downButtonX = Input.GetKeyDown(KeyCode.JoystickButton2);
        upButtonZR = Input.GetKeyUp(KeyCode.JoystickButton7);
        downButtonZR = Input.GetKeyDown(KeyCode.JoystickButton7);
        pressedButtonZR = Input.GetKey(KeyCode.JoystickButton7);
        downButtonPlus = Input.GetKeyDown(KeyCode.JoystickButton9);
        pressedButtonPlus = Input.GetKey(KeyCode.JoystickButton9);
    }

}
