using UnityEngine;

/// <summary>
/// Trigger animation with a trigger aside. Just a trigger and an animation event 
/// on the same place
/// </summary>
public class TriggerAnimation_WithTrigger : TriggerAnimation 
{
	
	bool triggerActive;
	
	// Use this for initialization
	void Start () 
    {
        TriggerAnimationStart();
		triggerActive = true;
	}
	
	void OnTriggerEnter2D()
	{
		if (triggerActive)
		{
			triggerActive = false;
			SetAnimationState();
		}
	}
}
