/*
 * Drives the hero's easter-egg reactions and transforms through the hero's Animator. PlayReaction
 * blocks movement and hides the scrambler helper, then sets the reaction trigger, bool and index
 * parameters; for two reactions it also spawns a word prefab at the hero. TransformHero and
 * ResetTransform set the "transform_index" parameter and keep heroTransformsIndex (-1 for none)
 * and wordPosition in step. Every frame, the weight of animator layer 1 is eased toward 1 or 0
 * according to blendTransformerReactionsDirection. PlayReaction turns that direction to -1 while
 * the FAT transform is active, and ResetTransformerReactionsBlend, reached from
 * HeroEvents.ResetAllEasterEggBlocks, turns it back to 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroEasterEggs : MonoBehaviour
{
    public HeroController myHeroController;
    /// <summary>
    /// Spawned by InstantiatePrefab: index 0 for ASPIRE and index 1 for SLIT.
    /// </summary>
    public GameObject[] justWordsPrefabs;
    /// <summary>
    /// Holds only the most recent spawn, so EndLightRay acts on whichever prefab was instantiated
    /// last.
    /// </summary>
    private GameObject instantiationObject;
    
    public int heroTransformsIndex;
    public float blendTransformerReactionsDirection;

    /// <summary>
    /// TransformHero adds a Vector2.zero entry for a transform index, and ResetTransform removes it
    /// when it clears that same index.
    /// </summary>
    public Dictionary<int, Vector2> wordPosition;

    private Coroutine resetEasterEggsBlock;

    /// <summary>
    /// The enum values match the reactionIndex passed to PlayReaction and the value written to
    /// "easter_egg_reaction_index".
    /// </summary>
    private enum HeroReactions
    {
        NOPE,
        ASPIRE,
        RUN,
        DISPAIR,
        PEACE,
        SPACE,
        SLIT,
        GAP,
        CAPE
    };

    private enum HeroTransforms
    {
        /// <summary>
        /// Value 0, compared with heroTransformsIndex in PlayReaction.
        /// </summary>
        FAT
    };

    void Start()
    {
        instantiationObject = null;
        // -1 means no transform is active; it is the same value ResetTransform writes to the
        // animator.
        heroTransformsIndex = -1;
        // A value of 1 eases layer 1 in and -1 eases it out; BlendTransformerReactions ignores any
        // other value.
        blendTransformerReactionsDirection = 1.0f;
        wordPosition = new Dictionary<int, Vector2>();
    }
    
    void Update()
    {
        BlendTransformerReactions();
    }

    private void PlayReactionAnimation(int reactionIndex, bool playFirstReaction)
    {
        myHeroController.animator.SetTrigger("easter_egg_reaction");
        
        myHeroController.animator.SetBool("easter_egg_play_first_reaction", playFirstReaction);
        myHeroController.animator.SetInteger("easter_egg_reaction_index", reactionIndex);
    }
    
    /// <summary>
    /// Started as a coroutine for SLIT, so prefab 1 appears 2.2 s into the reaction animation.
    /// </summary>
    private IEnumerator InstantiatePrefabIn(float seconds, int prefabIndex)
    {
        yield return new WaitForSeconds(seconds);
        
        InstantiatePrefab(prefabIndex);
    }

    private void InstantiatePrefab(int prefabIndex)
    {
        // Spawned at the hero's position with no rotation; prefabIndex must lie within
        // justWordsPrefabs or the indexer throws.
        instantiationObject = Instantiate(justWordsPrefabs[prefabIndex], myHeroController.thisTransform.position, Quaternion.identity);
        
        // Negates the x scale so the spawn faces the same way as the hero.
        if (!myHeroController.facingRight)
        {
            Vector3 flip = instantiationObject.transform.localScale;
            flip.x *= -1;
            instantiationObject.transform.localScale = flip;
        }
    }

    private void EndLightRay()
    {
        // Sets "end" on the first Animator found under the spawned object, leaving the ray's own
        // animation to finish it.
        instantiationObject.GetComponentInChildren<Animator>().SetBool("end", true);
    }

    public void PlayReaction(int reactionIndex)
    {
        myHeroController.BlockHorizontalMovement(true, true, true);
        myHeroController.DeactivateScrambler();
        myHeroController.ShowXramblerHelper(false, false);
        
        switch (reactionIndex)
        {
            case (int)HeroReactions.NOPE:
                PlayReactionAnimation(reactionIndex, true);
                break;
            case (int)HeroReactions.ASPIRE: // aspire to be
                InstantiatePrefab(0); // light ray
                PlayReactionAnimation(reactionIndex, false);
                // EndLightRay is passed by name together with this object, to run 3.4 s after the
                // ray appears.
                StartCoroutine(myClasses.Wait.CallMethod(3.4f, "EndLightRay", this.gameObject));
                break;
            case (int)HeroReactions.RUN: // run
                PlayReactionAnimation(reactionIndex, false);
                break;
            case (int)HeroReactions.DISPAIR: // dispair
                PlayReactionAnimation(reactionIndex, false);
                break;
            case (int)HeroReactions.PEACE: // peace
                PlayReactionAnimation(reactionIndex, false);
                break;
            case (int)HeroReactions.SPACE: // space
                PlayReactionAnimation(reactionIndex, false);
                break;
            case (int)HeroReactions.SLIT: // slit
                StartCoroutine(InstantiatePrefabIn(2.2f, 1));
                PlayReactionAnimation(reactionIndex, true);
                break;
            case (int)HeroReactions.GAP: // gap
                PlayReactionAnimation(reactionIndex, false);
                break;
            case (int)HeroReactions.CAPE: // cape
                PlayReactionAnimation(reactionIndex, false);
                break;
            // An unknown index plays no animation, but the movement block and scrambler changes
            // above have already been applied.
            default:
                break;
        }
        
        // fat animation fix
        if (heroTransformsIndex == (int)HeroTransforms.FAT) // fat
        {
            blendTransformerReactionsDirection = -1.0f;
        }
    }

    
    public void TransformHero(int transformIndex)
    {
        if (resetEasterEggsBlock != null)
        {
            StopCoroutine(resetEasterEggsBlock);
        }
        
        // The ContainsKey guard keeps Add from throwing when the same transform is applied twice.
        if (!wordPosition.ContainsKey(transformIndex))
        {
            wordPosition.Add(transformIndex, Vector2.zero);
        }
        
        myHeroController.animator.SetInteger("transform_index", transformIndex);
        heroTransformsIndex = transformIndex;
    }
    
    public void ResetTransform(int transformIndex)
    {
        // Resetting a transform that is not the active one does nothing, so a stale reset cannot
        // clear a newer transform.
        if(heroTransformsIndex == transformIndex)
        {
            myHeroController.animator.SetInteger("transform_index", -1);
            heroTransformsIndex = -1;
            
            if (wordPosition.ContainsKey(transformIndex))
            {
                wordPosition.Remove(transformIndex);
            }
        }
    }
    
    public void PlayFirstReaction()
    {
        myHeroController.BlockHorizontalMovement(true, true, true);
        
        myHeroController.DeactivateScrambler();
        myHeroController.ShowXramblerHelper(false, false);
        
        myHeroController.animator.SetTrigger("play_transform_reaction");
       
        // ResetAllEasterEggBlocks lives on the HeroEvents child; 2.5 s later it lifts the blocks
        // set here and restores the blend direction.
        StartCoroutine(myClasses.Wait.CallMethod(2.5f, "ResetAllEasterEggBlocks", GetComponentInChildren<HeroEvents>().gameObject)); // time to transform
    }        
    
    public void ResetTransformerReactionsBlend()
    {
        if (blendTransformerReactionsDirection != 1.0f)
        {
            blendTransformerReactionsDirection = 1.0f;
        }
    }
    
    private void BlendTransformerReactions()
    {
        // Writes only while the weight has not yet reached the end chosen by the direction.
        if ((blendTransformerReactionsDirection == 1.0f && myHeroController.animator.GetLayerWeight(1) != 1.0f) ||
            (blendTransformerReactionsDirection == -1.0f && myHeroController.animator.GetLayerWeight(1) != 0.0f))
        {
            // Steps at 3 per second, clamped to 0..1, so a full fade takes about a third of a
            // second; at deltaTime 0.0167 each frame moves the weight by about 0.05.
            myHeroController.animator.SetLayerWeight(1, Mathf.Clamp(myHeroController.animator.GetLayerWeight(1) + (blendTransformerReactionsDirection * Time.deltaTime * 3.0f), 0.0f, 1.0f));
        }
    }
}
