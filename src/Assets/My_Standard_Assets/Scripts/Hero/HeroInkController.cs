/*
 * Wraps an ink Animator whose integer "ink_animation_index" HeroInkManager sets either at once or,
 * through SetAnimatorIn, after a delay; the child sprites start hidden unless World.completeHero
 * is set.
 */
using UnityEngine;
using System.Collections;

public class HeroInkController : MonoBehaviour 
{
    public Animator inkAnimator { get; set; }
    public string inkAnimationState { get; set; }
	
	private HeroController mHero;
    
	void Start () 
    {
        inkAnimator = GetComponent<Animator>();
        inkAnimationState = "ink_animation_index";
        
		mHero = World.myHeroController;
		
        if (!World.completeHero)
        {
            SetSpriteRendererActive(false);
        }
	}

    public void SetSpriteRendererActive(bool _enable)
    {
        SpriteRenderer[] childeSprites = GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < childeSprites.Length; i++)
            childeSprites[i].enabled = _enable;
    }
	
    public void SetAnimator(int inkAnimationindex)
    {
        inkAnimator.SetInteger(inkAnimationState, inkAnimationindex); 
    }
    
    /// <summary>
    /// Runs as a coroutine on this component, so calling StopAllCoroutines on it cancels a pending
    /// change.
    /// </summary>
    public IEnumerator SetAnimatorIn(float seconds, int inkAnimationindex)
    {
        yield return new WaitForSeconds(seconds);
        
        SetAnimator(inkAnimationindex);
    }
}
