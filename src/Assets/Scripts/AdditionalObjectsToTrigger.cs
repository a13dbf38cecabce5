/*
 * Keeps one static TriggerAnimation for each dictionary type. The map is created on first use, so
 * a registration made before any instance starts still works. Registering the same type again
 * replaces the earlier entry. TriggerAnimation needs the type to be registered already, because it
 * indexes the map directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdditionalObjectsToTrigger: MonoBehaviour
{
    public enum dictionaryTypes {TUTORIAL_GATE, FEAR_HATE_GLAS_DOME, SIMPLE, TRIGGER_AT_START};

	public static Dictionary <dictionaryTypes, TriggerAnimation> animationTriggers;

	void Start () 
	{
		InitializeAnimationTriggers ();
	}

	static void InitializeAnimationTriggers ()
	{
		if (null == animationTriggers)
		{
			animationTriggers = new Dictionary <dictionaryTypes, TriggerAnimation> ();
		}
	}
	
	public static void AddAnimationTriggerToDictionary (TriggerAnimation myTriggerAnimation, dictionaryTypes dictionaryType)
	{
		InitializeAnimationTriggers ();

		if ( animationTriggers.ContainsKey (dictionaryType))
		{
			animationTriggers[dictionaryType] = myTriggerAnimation;
		} else {
			animationTriggers.Add (dictionaryType, myTriggerAnimation);
		}
	}

    public static void TriggerAnimation(dictionaryTypes dictionaryType)
    {
        animationTriggers[dictionaryType].SetAnimationState();
    }
}
