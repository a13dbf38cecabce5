/*
 * Maps string arguments that name ink controllers onto state changes of their animators. Each Ink
 * method parses a list of controller indexes and skips controllers whose "ink_animation_index"
 * already equals the target state. It sets the rest at once or, in the WithRandomDelay forms,
 * after a random delay. The methods are private, are not called here, and take the single string
 * argument that Unity animation events can pass. lastDelay is shared by every delayed call and is
 * used to space consecutive delays apart.
 */
using UnityEngine;

public class HeroInkManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by the digits in the argument strings, so every digit used must lie within this
    /// array.
    /// </summary>
    public HeroInkController[] inkController;
    
    /// <summary>
    /// The last delay handed out, shared across all controllers and states; because it starts at 0,
    /// a first delay below 0.3 is pushed back by 0.3.
    /// </summary>
    private float lastDelay;
	
    /// <summary>
    /// Values 0 to 6 are the integers written to each ink animator.
    /// </summary>
    private enum intNames
    {
        START,
        NEUTRAL,
        RUN,
        WALK,
        JUMP,
        FALL,
        BACK
    };

    void Start()
    {
        lastDelay = 0;
    }
    
    /// <summary>
    /// Reads the first character, and each character after a '-', as a one-digit index: "0-3-5"
    /// gives {0, 3, 5}, "12-3" gives {1, 3}, and "" gives an empty array. A non-digit in one of
    /// those places makes int.Parse throw, and a trailing '-' makes Substring throw.
    /// </summary>
    private int[] ParseString(string animatorIndexes)
    {
        System.Collections.Generic.List<int> myInts = new System.Collections.Generic.List<int>();
    
        for(int i = 0; i < animatorIndexes.Length; i++)
        {
            if(i == 0)
            {
                myInts.Add(int.Parse(animatorIndexes.Substring(i,1)));
            }
            else
            {
                if(animatorIndexes.Substring(i,1) == "-")
                {
                    myInts.Add(int.Parse(animatorIndexes.Substring(i + 1,1)));
                }
            }
        }
        
        return myInts.ToArray(); 
    }
    
    /// <summary>
    /// Schedules the state on the controller at animatorIndex through that controller's own
    /// SetAnimatorIn coroutine.
    /// </summary>
    private void SetAnimatorWithRandomDelay(int animatorIndex, int myInkAnimationindex)
    {
        float end = 1.5f;
        float springBack = 0.3f;
        // Float Random.Range gives a delay between 0 and 1.5.
        float delay = Random.Range(0,end);
        // A delay within 0.3 of the previous one is pushed 0.3 later so that neighbouring
        // controllers don't start together; for example, a last delay of 0.5 and a new draw of 0.6
        // give 0.9. Delays can therefore reach 1.8 s.
        if (Mathf.Abs(delay - lastDelay) < springBack)
        {
            delay += springBack;
        }
        lastDelay = delay;
        
        // Cancels any still-pending change on that controller so the newest request wins; note
        // that this stops every coroutine running on that component.
        inkController[animatorIndex].StopAllCoroutines();
        inkController[animatorIndex].StartCoroutine(inkController[animatorIndex].SetAnimatorIn(delay, myInkAnimationindex));
    }
    
    private void InkStart(string animatorIndexes)
    {
        int[] indexes = ParseString(animatorIndexes);
        // The check reads the animator's current value, so a controller already at START is left
        // alone while the others switch at once.
        for(int i = 0; i < indexes.Length; i++)
        if (inkController[indexes[i]].inkAnimator.GetInteger(inkController[indexes[i]].inkAnimationState) != (int)intNames.START)
        {
            inkController[indexes[i]].SetAnimator((int)intNames.START);
        }
    }
    
    private void InkStartWithRandomDelay(string animatorIndexes)
    {
        int[] indexes = ParseString(animatorIndexes);
        // A delayed change that is still pending is not seen by this check, so calling again
        // before it fires cancels it and rolls a new delay.
        for(int i = 0; i < indexes.Length; i++)
        if (inkController[indexes[i]].inkAnimator.GetInteger(inkController[indexes[i]].inkAnimationState) != (int)intNames.START)
        {
            SetAnimatorWithRandomDelay(indexes[i], (int)intNames.START);
        }
    }
    
    private void InkNeutral(string animatorIndexes)
    {
        int[] indexes = ParseString(animatorIndexes);
        for(int i = 0; i < indexes.Length; i++)
        if (inkController[indexes[i]].inkAnimator.GetInteger(inkController[indexes[i]].inkAnimationState) != (int)intNames.NEUTRAL)
        {
            inkController[indexes[i]].SetAnimator((int)intNames.NEUTRAL);
        }
    }
    
    private void InkNeutralWithRandomDelay(string animatorIndexes)
    {
        int[] indexes = ParseString(animatorIndexes);
        for(int i = 0; i < indexes.Length; i++)
        if (inkController[indexes[i]].inkAnimator.GetInteger(inkController[indexes[i]].inkAnimationState) != (int)intNames.NEUTRAL)
        {
            SetAnimatorWithRandomDelay(indexes[i], (int)intNames.NEUTRAL);
        }
    }
    
    private void InkRun(string animatorIndexes)
    {
        int[] indexes = ParseString(animatorIndexes);
        for(int i = 0; i < indexes.Length; i++)
        if (inkController[indexes[i]].inkAnimator.GetInteger(inkController[indexes[i]].inkAnimationState) != (int)intNames.RUN)
        {
            inkController[indexes[i]].SetAnimator((int)intNames.RUN);
        }   
    }
    
    private void InkRunWithRandomDelay(string animatorIndexes)
    {
        int[] indexes = ParseString(animatorIndexes);
        for(int i = 0; i < indexes.Length; i++)
        if (inkController[indexes[i]].inkAnimator.GetInteger(inkController[indexes[i]].inkAnimationState) != (int)intNames.RUN)
        {
            SetAnimatorWithRandomDelay(indexes[i], (int)intNames.RUN);
        }   
    }
    
    private void InkWalk(string animatorIndexes)
    {
        int[] indexes = ParseString(animatorIndexes);
        for(int i = 0; i < indexes.Length; i++)
        if (inkController[indexes[i]].inkAnimator.GetInteger(inkController[indexes[i]].inkAnimationState) != (int)intNames.WALK)
        {
            inkController[indexes[i]].SetAnimator((int)intNames.WALK);
        }
    }
    
    private void InkWalkWithRandomDelay(string animatorIndexes)
    {
        int[] indexes = ParseString(animatorIndexes);
        for(int i = 0; i < indexes.Length; i++)
        if (inkController[indexes[i]].inkAnimator.GetInteger(inkController[indexes[i]].inkAnimationState) != (int)intNames.WALK)
        {
            SetAnimatorWithRandomDelay(indexes[i], (int)intNames.WALK);
        }
    }
    
    private void InkJump(string animatorIndexes)
    {
        int[] indexes = ParseString(animatorIndexes);
        for(int i = 0; i < indexes.Length; i++)
        if (inkController[indexes[i]].inkAnimator.GetInteger(inkController[indexes[i]].inkAnimationState) != (int)intNames.JUMP)
        {
            inkController[indexes[i]].SetAnimator((int)intNames.JUMP);
        }  
    }
    
    private void InkJumpWithRandomDelay(string animatorIndexes)
    {
        int[] indexes = ParseString(animatorIndexes);
        for(int i = 0; i < indexes.Length; i++)
        if (inkController[indexes[i]].inkAnimator.GetInteger(inkController[indexes[i]].inkAnimationState) != (int)intNames.JUMP)
        {
            SetAnimatorWithRandomDelay(indexes[i], (int)intNames.JUMP);
        }  
    }

    private void InkFall(string animatorIndexes)
    {
        int[] indexes = ParseString(animatorIndexes);
        for(int i = 0; i < indexes.Length; i++)
        if (inkController[indexes[i]].inkAnimator.GetInteger(inkController[indexes[i]].inkAnimationState) != (int)intNames.FALL)
        {
            inkController[indexes[i]].SetAnimator((int)intNames.FALL);
        }
    }
    
    private void InkFallWithRandomDelay(string animatorIndexes)
    {
        int[] indexes = ParseString(animatorIndexes);
        for(int i = 0; i < indexes.Length; i++)
        if (inkController[indexes[i]].inkAnimator.GetInteger(inkController[indexes[i]].inkAnimationState) != (int)intNames.FALL)
        {
            SetAnimatorWithRandomDelay(indexes[i], (int)intNames.FALL);
        }
    }
    
    private void InkBack(string animatorIndexes)
    {
        int[] indexes = ParseString(animatorIndexes);
        for(int i = 0; i < indexes.Length; i++)
        if (inkController[indexes[i]].inkAnimator.GetInteger(inkController[indexes[i]].inkAnimationState) != (int)intNames.BACK)
        {
            inkController[indexes[i]].SetAnimator((int)intNames.BACK);
        }
    }
    
    private void InkBackWithRandomDelay(string animatorIndexes)
    {
        int[] indexes = ParseString(animatorIndexes);
        for(int i = 0; i < indexes.Length; i++)
        if (inkController[indexes[i]].inkAnimator.GetInteger(inkController[indexes[i]].inkAnimationState) != (int)intNames.BACK)
        {
            SetAnimatorWithRandomDelay(indexes[i], (int)intNames.BACK);
        }
    }
}
