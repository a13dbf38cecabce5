/*
 * Collects handlers for the hero's animation. Most take no argument or a single string or int and
 * are not called inside the class, which is the form Unity animation events invoke by name;
 * ResetAllEasterEggBlocks and ResetBlockMovement are also reached through
 * myClasses.Wait.CallMethod. The component sits on a child of the hero, and Start caches the
 * parent's HeroController, HeroEasterEggs and Rigidbody2D plus this object's own Animator. The
 * handlers set movement, jump, throw and cinematic flags on HeroController, resize its body
 * collider while the push or lift flags are set, and spawn death particles. They also pick
 * footstep, landing, ladder, grab and throw clips from AudioMixer's parallel clip and volume
 * arrays.
 */
using UnityEngine;


public class HeroEvents : MonoBehaviour
{
    public GameObject strapParticles;
    public GameObject spikeDeathSplatter;
    public GameObject doomDeathSplatter;
    public GameObject gillotineParticles;

    private Transform thisTransform;
    private Transform masterTransform;
    private Rigidbody2D myRigidBody;
    private HeroController heroController;
    private Animator animator;
    private HeroEasterEggs myEasterEggs;
    
    public float heightAdjustmentIndex;
    public static bool holdInstantiation;
    
    /// <summary>
    /// Public and not set after Start in this class, so outside code switches the push resize on
    /// and moves pushColliderSizeIndex.
    /// </summary>
    public bool changePushColliderSize;
    /// <summary>
    /// Blend factor from 0 (normal collider) to 1 (push collider), read by ChangePullColliderSize.
    /// </summary>
    public float pushColliderSizeIndex;    
    
    public bool changeLiftColliderSize;
    /// <summary>
    /// Blend factor from 0 (normal collider) to 1 (lift collider), read by ChangeLiftColliderSize.
    /// </summary>
    public float liftColliderSizeIndex;
    
    public float throwLerpIndex;

    void Start ()
    {
        thisTransform = this.transform;
        // The hero components are read from the parent, so this object must be a direct child of
        // the hero.
        masterTransform = thisTransform.parent;
        myEasterEggs = masterTransform.GetComponent<HeroEasterEggs>(); // intials here ...
        myRigidBody = masterTransform.GetComponent<Rigidbody2D>();
        heroController = masterTransform.GetComponent<HeroController>();
        animator = thisTransform.GetComponent<Animator>();
        
        pushColliderSizeIndex = 0.0f;
        changePushColliderSize = false;
        
        liftColliderSizeIndex = 0.0f;
        changeLiftColliderSize = false;
    }
    
    void Update ()
    {
        // Each resize runs every frame while its flag is set; if both flags are set, the lift
        // resize runs last and its values win.
        if (changePushColliderSize)
        {
            ChangePullColliderSize();
        }
        
        if (changeLiftColliderSize)
        {
            ChangeLiftColliderSize();
        }
    }
    
    /// <summary>
    /// normalBodyColliderSize packs the collider size into x and y and its offset into z and w.
    /// </summary>
    private Vector2 NormalColliderSize()
    {
        return new Vector2(heroController.normalBodyColliderSize.x, heroController.normalBodyColliderSize.y);
    }
    
    private Vector2 NormalColliderCenter()
    {
        return new Vector2(heroController.normalBodyColliderSize.z, heroController.normalBodyColliderSize.w);
    }
    
    /// <summary>
    /// At index 0 the collider is the normal one; at 1 it keeps the normal width with height 0.681
    /// and offset (0, 0.7). At 0.5 it sits halfway between the two, for example with a height
    /// midway between the normal height and 0.681.
    /// </summary>
    private void ChangeLiftColliderSize()
    {
        Vector2 liftColliderSize = new Vector2(NormalColliderSize().x, 0.681f);
        Vector2 liftColliderCenter = new Vector2(0, 0.7f);
        
        heroController.bodyCollider.size = Vector2.Lerp(NormalColliderSize(), liftColliderSize, liftColliderSizeIndex);
        heroController.bodyCollider.offset = Vector2.Lerp(NormalColliderCenter(), liftColliderCenter, liftColliderSizeIndex);
    }
    
    /// <summary>
    /// Zeroes horizontal movement as well as blocking it; ResetHorizontalMovement below only lifts
    /// the blocks.
    /// </summary>
    private void BlockHorizontalMovement()
    {
        heroController.blockHorizontalMovement = true;
        heroController.CeroOutHorizontalMovement(true);
        heroController.blockFeetColliderSwitch = true;
    }
    
    private void ResetHorizontalMovement()
    {
        heroController.blockHorizontalMovement = false;
        heroController.blockFeetColliderSwitch = false;
    }
    
    private void ResetHorizontalMovementAndJump()
    {
        ResetHorizontalMovement();
        heroController.blockJump = false;
        heroController.throwing = false;
    }
    
    /// <summary>
    /// Undoes what HeroEasterEggs.PlayReaction and PlayFirstReaction set up. It clears the movement
    /// and jump blocks and the throwing flag, brings the scrambler back, lets layer 1 fade back in,
    /// and sets the reaction index to -1 so no reaction is selected.
    /// </summary>
    public void ResetAllEasterEggBlocks()
    {
        ResetHorizontalMovementAndJump();
        ReactivateScrambler();
        myEasterEggs.ResetTransformerReactionsBlend();
        heroController.animator.SetInteger("easter_egg_reaction_index", -1);
    }
    
    private void ReactivateScrambler()
    {
        heroController.ReActivateScrambler();
    }
    
    private void BlockMovement()
    {
        heroController.blockMovent = true;
    }

    /// <summary>
    /// Public, so it can be scheduled by name, as SwitchToHeadBodyFeet does; the overlay camera is
    /// disabled only if an instance exists.
    /// </summary>
    public void ResetBlockMovement()
    {   
        if(CinematicOverlayCamera.GetInstance())
        {
            CinematicOverlayCamera.GetInstance().DisableCamera();
        }
        
        heroController.blockMovent = false;
        heroController.blockHorizontalMovement = false;
        heroController.blockFeetColliderSwitch = false;
        heroController.ResetCinematicBools();
    }
    
    private void ResetCinematicCamera()
    {
        // Resets only when CameraFollow reports that a cinematic camera is active.
        if (CameraFollow.cinematicCamera)
        {
            myClasses.CameraManager.ResetCinematicCamera();
        }
    }
    
    private void CameraFocusToHero()
    {
        myClasses.CameraManager.ChangeFocusToHero();
    }

    
    /// <summary>
    /// Movement is released before World switches from the head-body-feet stage to the complete
    /// hero.
    /// </summary>
    private void SwitchToCompleteHero()
    {
        ResetBlockMovement();

        heroController.HeroIsCompleted();
        World.headBodyAndFeet = false;
        World.completeHero = true;
    }

    private void SwitchToHeadBodyFeet()
    {
        heroController.blockHorizontalMovement = false;
        heroController.animator.SetBool("head_body_feet", true);
        // WalkRunIndex 0 and zeroed horizontal movement make the new stage start from standing;
        // full movement returns 0.3 s later through ResetBlockMovement.
        heroController.animator.SetFloat("WalkRunIndex", 0.0f);
        heroController.CeroOutHorizontalMovement(false);
        StartCoroutine(myClasses.Wait.CallMethod(0.3f, "ResetBlockMovement", this.gameObject));
    }
    
    private void SwitchToBodyAndHead()
    {
        heroController.animator.SetBool("head_body", true);
        ResetBlockMovement();
    }

    public void HeroDied()
    {
        World.death = true;
    }
    
    // Particle Effect for Strap
    private void InstantiateStrapParticles()
    {
        // Each spawn is added to World.destroyOnDeathAdditionalGameObjects; the strap, doom and
        // guillotine effects all appear at the head sprite.
        World.destroyOnDeathAdditionalGameObjects.Add(Instantiate(strapParticles, heroController.headSprite.transform.position, Quaternion.identity));
    }
    
    private void InstantiateDoomDeathParticles()
    {
        World.destroyOnDeathAdditionalGameObjects.Add(Instantiate(doomDeathSplatter, heroController.headSprite.transform.position, Quaternion.identity));
    }
    
    private void InstantiateGillotineParticles()
    {
        World.destroyOnDeathAdditionalGameObjects.Add(Instantiate(gillotineParticles, heroController.headSprite.transform.position, Quaternion.identity));
    }
    
    private void DefineParticleVelocity(ParticleEmitter particleEmitter)
    {
    }
    
    private void InstantiateDeathSpikesParticles()
    {
        // Unlike the other splatters, this one appears at the hero body.
        GameObject deathSpikeParticles = Instantiate(spikeDeathSplatter, heroController.heroBody.position, Quaternion.identity);
        World.destroyOnDeathAdditionalGameObjects.Add(deathSpikeParticles);
        
        DefineParticleVelocity(deathSpikeParticles.GetComponentInChildren<ParticleEmitter>());
    }

    // reassaembly stairs
    private void HeroAssembled()
    {
        // Clears the assembling state on both HeroController and this object's Animator.
        heroController.heroAssembling = false;
        animator.SetBool("heroAssembling", false);
    }
    
    private void ChangePullColliderSize()
    {
        // The offset's x is multiplied by the sprites' x scale, so its sign follows that scale;
        // for example, bodyColliderCenter.x 0.2 with scale -1 gives -0.2.
        Vector2 pushColliderCenter = new Vector2(heroController.bodyColliderCenter.x * heroController.heroSprites.localScale.x, heroController.bodyColliderCenter.y);

        heroController.bodyCollider.size = Vector2.Lerp(NormalColliderSize(), heroController.bodyColliderPushSize, pushColliderSizeIndex);
        heroController.bodyCollider.offset = Vector2.Lerp(NormalColliderCenter(), pushColliderCenter, pushColliderSizeIndex);
    }
    
    private void PushLetter() // layer changes in animation alrdy done
    {
        // Swaps in the push reach before the push flags are raised.
        heroController.letterHitDistance = heroController.letterHitPushDistance;
        heroController.pushLetterBools(true);
    }
    
    private void LiftLetter()
    {
        heroController.liftLetter = true;
    }
    
    private void Lifted()
    {
        heroController.lifting = false;
    }
    
    private void ResetThrowAnimation()
    {
        heroController.ResetThrowAnimation();
    }

    
    private void ThrowLetter()
    {
        // Throwing does nothing unless a letter is lifted; the two drop handlers below check the
        // same flag.
        if (heroController.letterLifted)
        {            
            heroController.ThrowLetter(heroController.throwForce, true);
        }
    }

    private void DropLetterWithForce()
    {
        if (heroController.letterLifted)
        {       
            heroController.ThrowLetter(heroController.dropForceWithLetterHit, true);
            // Besides the drop, this clears the lift and throw state, so the hero leaves carrying
            // at once.
            heroController.ResetLiftLetter();
            heroController.ResetLiftedLetterBools();
            heroController.lifting = false;
            heroController.throwing = false;
        }
    }
    
    private void DropLetter()
    {
        if (heroController.letterLifted)
        {       
            // Uses dropForceWithLetterHit when the letter check on the side the hero faces reports
            // a hit, and dropForce otherwise.
            if (heroController.facingRight && heroController.rightLetterHit || !heroController.facingRight && heroController.leftLetterHit)
            {
                heroController.ThrowLetter(heroController.dropForceWithLetterHit, true);
            }
            else
            {
                heroController.ThrowLetter(heroController.dropForce, true);
            }
        }
    }
    
    private void ActivateLiftedLetterColliders()
    {
        // Whatever LetterHit returns, this condition is true exactly when LetterOnTopHit is true;
        // the coroutine is then started with 0f and false.
        if (!heroController.LetterHit() && heroController.LetterOnTopHit() || heroController.LetterOnTopHit())
        {
            StartCoroutine(heroController.ActivateLiftedLetterColliders(0f, false));
        }
    }

    private void PlayIntroBodyFindsAudio(int audioIndex)
    {
        // audioIndex selects both the clip and its volume from AudioMixer's parallel intro arrays;
        // playback is on audioSources[2].
        myClasses.Sound.ReplaceClipAndPlayAudio(heroController.audioSources[2], AudioMixer.staticIntroBodyFindsAudio[audioIndex], AudioMixer.staticIntroBodyFindsVolume[audioIndex], false, 0f, true);
    }
    
    /// <summary>
    /// Splits [rangeMin, rangeMax) into halves: the left foot draws from the lower half and the
    /// right foot from the upper. For 0 and 16 the half is 8, so left gets 0..7 and right gets
    /// 8..15; for 48 and 54, left gets 48..50 and right gets 51..53. Any other foot string logs a
    /// message and returns 0.
    /// </summary>
    private int SideDependentRandomIndex(string foot, int rangeMin, int rangeMax)
    {
        int index = 0;
        
        switch (foot)
        {
            case "left":
                index = Random.Range(rangeMin,rangeMax - ((rangeMax - rangeMin) / 2));
                break;
            case "right":
                index = Random.Range(rangeMax - ((rangeMax - rangeMin) / 2), rangeMax);
                break;
            default:
                Debug.Log("eroor in HeroEvents/FootSoundIndex switch");
                break;
        }
        return index;
    }
    
    private void PrintEventCall()
    {
    }
    
    private void PlayFootStepsAudio_foot(string foot)
    {
        // No footsteps play while jumping.
        if (!heroController.jump)
        {
            int index = 0;
            
            // Each sound material owns its own slice of the footstep arrays: letter 0-15, metal
            // 16-31, stone 32-47 and wood 48-53.
            switch (heroController.thisSoundMaterial)
            {
                case SoundMaterial.SoundMaterials.letter:
                    index = SideDependentRandomIndex(foot, 0, 16);
                    break;
                case SoundMaterial.SoundMaterials.metal:
                    index = SideDependentRandomIndex(foot, 16, 32);
                    break;
                case SoundMaterial.SoundMaterials.stone:
                    index = SideDependentRandomIndex(foot, 32, 48);
                    break;
                case SoundMaterial.SoundMaterials.wood:
                    index = SideDependentRandomIndex(foot, 48, 54);
                    break;
                // An unknown material leaves index 0, which is the first letter clip.
                default:
                    Debug.Log("eroor in HeroEvents/PlayFootStepsAudio_foot switch");
                    break;
            }
            
            myClasses.Sound.ReplaceClipAndPlayAudio(heroController.audioSources[0], AudioMixer.staticFootStepsAudio[index], AudioMixer.staticFootstepsVolume[index], false, 0f, false);
        }
    }
    
    public void PlayHopLandingSound()
    {
        // Integer Random.Range excludes its max, so hop landings use clips 15 to 20, after the
        // material landing clips 0 to 14 used by PlayLandingSound.
        int landIndex = Random.Range(15, 21);
        myClasses.Sound.ReplaceClipAndPlayAudio(heroController.audioSources[0], AudioMixer.staticHeroLandAudio[landIndex], AudioMixer.staticHeroLandVolume[landIndex], false, 0f, false);
    }
    
    public void PlayLandingSound()
    {
        int index = 0;
        
        // Landing clip slices: letter 0-2, metal 3-6, stone 7-10 and wood 11-14.
        switch (heroController.thisSoundMaterial)
        {
            case SoundMaterial.SoundMaterials.letter:
                index = Random.Range(0, 3);
                break;
            case SoundMaterial.SoundMaterials.metal:
                index = Random.Range(3, 7);
                break;
            case SoundMaterial.SoundMaterials.stone:
                index = Random.Range(7, 11);
                break;
            case SoundMaterial.SoundMaterials.wood:
                index = Random.Range(11, 15);
                break;
            default:
                Debug.Log("eroor in HeroEvents/PlayLandingSound switch");
                break;
        }
        
        myClasses.Sound.ReplaceClipAndPlayAudio(heroController.audioSources[0], AudioMixer.staticHeroLandAudio[index], AudioMixer.staticHeroLandVolume[index], false, 0f, false);
    }
    
    private void PlayClimbingLadderSound_side(string side)
    {
        // Silent while getting off the ladder; left uses clips 0-1, right uses 2-3, and both share
        // volume entry 0.
        if (!heroController.getOutOfLadder)
        {
            int index = 0;
            
            switch (side)
            {
                case "left":
                    index = Random.Range(0,2);
                    break;
                case "right":
                    index = Random.Range(2,4);
                    break;
                default:
                    Debug.Log("eroor in HeroEvents/FootSoundIndex switch");
                    break;
            }
            
            myClasses.Sound.ReplaceClipAndPlayAudio(heroController.audioSources[1], AudioMixer.staticClimbingLadderAudio[index], AudioMixer.staticClimbingLadderVolume[0], false, 0f, true);
        }
    }
    
    private void PlayGrabLetterSound()
    {
        // Any grab clip may play, always at volume entry 0.
        myClasses.Sound.ReplaceClipAndPlayAudio(heroController.audioSources[2], AudioMixer.staticGrabLetterAudio[Random.Range(0, AudioMixer.staticGrabLetterAudio.Length)], AudioMixer.staticGrabLetterVolume[0], false, 0f, true);
    }
    
    private void PlayThrowSound()
    {
        // Picks one of clips 0 to 4 together with its matching volume.
        int randomIndex = Random.Range(0, 5);
        myClasses.Sound.ReplaceClipAndPlayAudio(heroController.audioSources[2], AudioMixer.staticHeroThrowAudio[randomIndex], AudioMixer.staticHeroThrowVolume[randomIndex], false, 0f, true);
    }

    private void JumpOver()
    {
        heroController.jumpOver = true;
    }

    private void MoveToCliffHanging()
    {        
        // Turns the hero's colliders off as the climb down starts.
        heroController.climbingDown = true;
        heroController.CollidersActive(false);
    }
    
    private void GetEulerHeadAngles()
    {
    }
    
    private void ThrowingAnimationisRunning()
    {
        heroController.throwingAnimationRunning = true;
    }
    
    private void ThrowingAnimationIsNotRunning()
    {
        if (heroController.throwingAnimationRunning)
        {
            heroController.throwingAnimationRunning = false;
        }
    }

    private void RegainHeroMovementAfterBlow()
    {
        // Does nothing unless firstBlowDone is set.
        if (heroController.firstBlowDone)
        {
            heroController.BlockHorizontalMovement(false, false, false);
            heroController.blockMovent = false; //trigger will be set in animation in odr to no block turn animation
            heroController.animator.SetTrigger("blowToIdle");
        }
    }
    
    /// <summary>
    /// _foot is passed straight on; the wrappers below fix it to 0 (left), 1 (right) and 2 (both
    /// feet), matching their names.
    /// </summary>
    public void checkGroundParticelsEvent(int _foot)
    {
        heroController.checkGroundParticels(_foot);
    }
    
    public void emitGroundParticelsLeft()
    {
        heroController.checkGroundParticels(0);
    }
    
    public void emitGroundParticelsRight()
    {
        heroController.checkGroundParticels(1);
    }
    
    public void emitGroundParticelsBothFeet()
    {
        heroController.checkGroundParticels(2);
    }

    //EE Help functions for workarround

    private void DisableColliders()
    {
        // Makes the same collider call as MoveToCliffHanging, without setting climbingDown.
        heroController.CollidersActive(false);
    }
    
    public void DisableHeroSprites()
    {
        heroController.DisableHeroSprites();
    }
}
