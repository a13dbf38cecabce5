using UnityEngine;
using System.Collections;

/// <summary>
/// Trigger animation.
/// 
/// Generic class for triggering animations. Make sure to add the object 
/// that will trigger the animation at the AdditionalObjectsToTrigger.cs
/// 
/// This class (Trigger animation) keeps the object from running animations
/// until it makes sense, to also save memory.
/// </summary>
public class TriggerAnimation : MonoBehaviour
{
	Animator myAnimator;

	public enum parameterTypes{
		
		TRIGGER,
		BOOLEAN
		
	}
	public parameterTypes parfametertype;
	public AdditionalObjectsToTrigger.dictionaryTypes dictionaryType;

	public string animatorParameterName;
	public bool booleanCondition;
	public float timedelay; //time to wait before setting the animation

	// Use this for initialization
	void Start () {
		TriggerAnimationStart();
	}
	
	public void TriggerAnimationStart()
	{
		myAnimator = GetComponent<Animator>();
		
		//the default values are SIMPLE and TRIGGER_AT_START
		//and at this point simple animators should be all triggered
		//this is just to isolate animators triggered by other events
		if (dictionaryType != AdditionalObjectsToTrigger.dictionaryTypes.SIMPLE && dictionaryType != AdditionalObjectsToTrigger.dictionaryTypes.TRIGGER_AT_START)
		{
			AdditionalObjectsToTrigger.AddAnimationTriggerToDictionary(this, dictionaryType);
		}
		
		//if option is TRIGGER_AT_START, then trigger the animation
		if (dictionaryType == AdditionalObjectsToTrigger.dictionaryTypes.TRIGGER_AT_START)
		{
			SetAnimationState();
		}
	}

    /// <summary>
    /// Activates the animation. Can also be called by methods in others 
    /// classes (certain triggered are in world triggers)
    /// </summary>
    public void SetAnimationState()
    {
		StartCoroutine(SetAnimationStateCoroutine());
    }
	
	IEnumerator SetAnimationStateCoroutine()
	{
		yield return new WaitForSeconds(timedelay);
		if (parfametertype == parameterTypes.TRIGGER)
		{
			myAnimator.SetTrigger(animatorParameterName);
		}
		//else, if the parameter of the animatorClip is boolean
		else if (parfametertype == parameterTypes.BOOLEAN)
		{
			myAnimator.SetBool(animatorParameterName, booleanCondition);
		}
	}
}
