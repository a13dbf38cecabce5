using UnityEngine;

/// <summary>
/// Water precedual values.
/// </summary>
public class WaterPrecedualValues : MonoBehaviour {

    public float height;
    public float heightCorrection;

}
