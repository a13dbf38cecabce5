using UnityEngine;

/// <summary>
/// WCDistance trigger.
/// 
/// Holds the volume triggers used with the WCDistanceVolumes (the triggers
/// have already been added by users at the unity's hierarchy)
/// 
/// </summary>
public class WCDistanceTrigger : MonoBehaviour {

    public Collider2D[] volumeTriggers;
	
}
