using UnityEngine;

public class WiiUInputDetector : MonoBehaviour {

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

}
