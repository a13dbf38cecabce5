/*
 * Runs one letter's physics body in the scene: it snaps the letter to ground and parents it to
 * moving ground, eases drag, gravity and rotation back to rest values, plays landing and rolling
 * sounds, and handles death, throwing and respawning. Setup must run before the per-frame methods,
 * because nearly every field they read is assigned there; Start only calls it when no other code
 * has done so first. Each frame Update switches the letter's own colliders off, runs its raycasts,
 * then switches them back on only when letterLifted, enableColliders, scaleLetter and
 * letterThrownNoColliders allow it. LateUpdate applies the same rule around wall-press checks.
 * DestroyLetter unlinks the letter from word crafts, makes it kinematic and schedules
 * RespawnLetter, which builds a fresh prefab, runs Setup on it and then destroys the old letter's
 * root object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using myClasses;

public class LetterBehaviour : MonoBehaviour
{
    public bool absoluteFixed;
    public GameObject strapParticles;
    public GameObject inkplosionParticles;
    /// <summary>
    /// Holds the world's spawn parent once Setup runs. RespawnLetter gives this transform to each
    /// new letter as its parent, and swaps in the trap trigger for the "falling_s" letter.
    /// </summary>
    Transform parent;
    public Transform thisTransform;
    public Rigidbody2D thisRigisbody2D;
    public Letter letterScript;
    /// <summary>
    /// Where RespawnLetter places the next copy. Setup assigns it, and RespawnLetter adds 2 to y
    /// and then passes -2 back to the new letter's Setup, so the stored height stays the same over
    /// repeated respawns.
    /// </summary>
    Vector3 spawnPosition;
    private BoxCollider2D boxCollider;
    public Animator myAnimator;
    /// <summary>
    /// Set each Update by the ground raycast. It gates ground snapping, rolling audio, and the
    /// "platform_death" trigger.
    /// </summary>
    public bool letterIsGrounded;
    public bool colliderOnGround;
    public bool pivotIsOnGround;
    public bool defineSizeManually;
    /// <summary>
    /// Filled by reference in Rays.GroundCheck. "ice" changes drag and letter activation, and
    /// "fixed_angle_ground" controls the letter "o" rotation lock.
    /// </summary>
    public string groundType;
    /// <summary>
    /// Half of the box collider size, filled by Setup unless defineSizeManually is set. For
    /// example, a size of (1.2, 1) gives (0.6, 0.5). BottomPosition uses y and the ground check
    /// uses x.
    /// </summary>
    public Vector2 halfscale;
    public Vector2 center;
    Vector3 bottomPosition;
    /// <summary>
    /// Only x is written, in Update while push is set. The result is multiplied by pushDirection,
    /// so pushDirection must be 1 or -1 for the push to do anything.
    /// </summary>
    public Vector2 pushForce;
    public int pushDirection;
    public float maxForce;
    public bool push;
    public OriginalValues originalValues;
    public float startRotation;
    /// <summary>
    /// Goes from 0 to 1 at physicsLerpSpeed per second. Any value other than 1 makes Update blend
    /// gravity from 5 and drag from 1 back toward the original values. ApplyForces resets it to 0.
    /// </summary>
    public float physcisLerpIndex;
    public float physicsLerpSpeed;
    /// <summary>
    /// Goes from 0 to 1 at rotationLerpSpeed per second. At the speed of 4 set in Setup, the letter
    /// returns upright in a quarter second after DetachFromRope resets it to 0.
    /// </summary>
    public float rotationLerpIndex;
    public float rotationLerpSpeed;
    public bool letterGripped;
    public bool letterLifted;
    public bool letterInWater;
    public bool debugLogBool;
    public bool scaleLetter;
    public float scaleSpeed;
    public bool letterDestroyed;
    /// <summary>
    /// The root transform the letter came with. Moving-ground parenting is undone back to it, and
    /// RespawnLetter destroys it through JustDestroyLetter.
    /// </summary>
    public Transform originalParent;
    InstantiationValuesManager instantiationValues;
    World world;
    WordCraft wordCraftScript;
    public Transform groundTransform;
    /// <summary>
    /// Both sources are created in Awake. Index 0 carries the rolling-on-ground clip, whose volume
    /// follows speed. Index 1 plays landing, death, destroy and respawn sounds.
    /// </summary>
    public AudioSource[] audiosources;
    /// <summary>
    /// Stays false for 2 seconds after Setup. Until then PlayCollisionAudio plays no landing sound
    /// and Update does not clear groundCollisionForAudio.
    /// </summary>
    bool firstGroundCollision;
    /// <summary>
    /// True while the letter counts as landed for audio. Setup starts it true, Update clears it
    /// when the letter leaves the ground, and PlayCollisionAudio sets it again on the next hard
    /// ground contact.
    /// </summary>
    bool groundCollisionForAudio;
    /// <summary>
    /// Makes RepositionLetterOnGroundTouch snap to ground once per landing. Update clears it
    /// whenever the letter is not grounded.
    /// </summary>
    bool groundCollisionForPhysics;
    /// <summary>
    /// The most negative vertical velocity seen since the last landing sound. It picks the hit
    /// sound and is reset to 0 when one plays.
    /// </summary>
    float fallingVelocity;
    float collisionTime;
    int movingOnGroundAudioIndex;
    public bool respawn;
    public Vector2 overEdgePushForce;
    public bool enableColliders;
    float pushTimer;
    public float iceDrag;
    public bool letterThrownNoColliders;
    public int throwDirection;
    public bool doNotRespawn;

    public UseMachine useMachineScript;
    public bool brakeLetter;
    public float brakeSpeed;
    public bool forceKinematic;
    public GameObject lightObject;
    /// <summary>
    /// While true, CheckIfGroundMoves stops parenting the letter to moving ground, and ParentTo
    /// refuses new parents.
    /// </summary>
    public bool keepOriginalParent;
    /// <summary>
    /// Set by ParentTo. While true, ParentToOriginalParent and CheckIfGroundMoves leave the
    /// letter's current non-original parent in place.
    /// </summary>
    public bool keepAlienParenthood;
    public GameObject letterSprite;
    //lerp to fixed position
    public bool lerpToDefinedPosition;
    public Vector3 startPosition;
    public Transform definedPositionTransform;
    public float lerpToDefinedPositionSpeed;
    float lerpToDefinedPositionIndex;
    public PressWallsCheck pressWallsCheckScript;
    public bool leapOfFaith;
    public Vector3 scramblerPosition;
    World worldScript;
    Collider2D wcCollider;
    bool fearEffect;
    public bool activateWcCollider;
    SoundMaterial thisSoundMaterial;
    public bool repositionOnTouch;
    bool constrainInX;
    float constrainPositionInX;
    /// <summary>
    /// When false, Update drops the letter from word craft and switches off its components.
    /// </summary>
    public bool letterIsInView;
    public bool doNotCheckLetterIsInView;
    /// <summary>
    /// Remembers the last state EnableAllComponents applied, so the full enable or disable pass
    /// runs only on a change.
    /// </summary>
    bool allComponentsEnabled;
    public Collider2D[] allColliders;
    SpriteRenderer[] allSpriteRenderers;
    public bool ignoreAllUpdates;
    public bool letterIsInAnimationContainer;
    public bool switchedToOneCollider;
    public bool letterIsPartOfLie;
    public bool monsterCraftingLocked;
    public bool buildingMonster;
    bool mBuildingLieFailed;
    bool mLetterShouldBePartOfLie;
    [Header("Main Collider WC Setup")]
    public bool resizeMainPhysicsCollider;
    public float mainPhysicsColliderWcWidth;
    BoxCollider2D mainPhysicsCollider;
    float originalMainPhysicsColliderWidth;
    public bool inCensorTrigger;
    public bool hangingLetter;
    public bool letterIsPartOfGoo;

    /// <summary>
    /// Audio sources are created here rather than in Setup because Setup may play the respawn sound
    /// through audiosources[1] as soon as it runs.
    /// </summary>
    void Awake()
    {
        GetAudioSources();
        respawn = false;
        useMachineScript = null;
        pressWallsCheckScript = gameObject.AddComponent<PressWallsCheck>();
        pressWallsCheckScript.assetType = PressWallsCheck.AssetType.letter;
        DisableLight();
        ignoreAllUpdates = false;
    }

    /// <summary>
    /// RespawnLetter calls Setup on a new letter right after instantiating it. That sets
    /// thisTransform before Start runs, so Start does not set the letter up a second time.
    /// </summary>
    void Start()
    {
        if (thisTransform == null)
        {
            Setup(0);
        }
    }

    /// <summary>
    /// Reports failure only when the lie build failed and this letter was meant to be part of the
    /// lie. EnableLetterSprite then leaves the sprite alone.
    /// </summary>
    public bool GetBuildingLieFailed() 
    {
        return mBuildingLieFailed && mLetterShouldBePartOfLie;
    }

    public void SetBuildingLieFailed(bool _value) 
    {
        mBuildingLieFailed = _value;
    }

    public void SetShouldBePartOfLie(bool _value)
    {
        mLetterShouldBePartOfLie = _value;
    }

    /// <summary>
    /// The argument shifts the recorded respawn height. Plain letters pass 0, and RespawnLetter
    /// passes -2 to undo the 2 units it added when placing the new copy. This assumes the letter
    /// already has a parent transform, since it looks up the sibling "02_letterTrigger" there.
    /// </summary>
    public void Setup(float respawnVerticalPositionCorrection)
    {
        thisTransform = transform;
        thisRigisbody2D = GetComponent<Rigidbody2D>();
        if (letterSprite == null && !leapOfFaith) letterSprite = thisTransform.FindChild("letter_sprite").gameObject;
        inkplosionParticles = Resources.Load<GameObject>("Particles/letter_deathsplatter_trap");
        strapParticles = Resources.Load<GameObject>("Particles/letter_deathsplatter_trap");
        parent = null;

        // A respawn container, if one exists, overrides the letter's own position as the respawn
        // point, and the vertical correction is then not applied.
        if (World.lettersRespawnContainer)
        {
            ReSpawnPosition(World.lettersRespawnContainer.GetComponent<RespawnContainer>().FixedRespawnPosition());
        }
        else
        {
            ReSpawnPosition(new Vector3(thisTransform.position.x, thisTransform.position.y + respawnVerticalPositionCorrection, thisTransform.position.z));
        }

        GetAnimator();

        if (thisTransform.parent.FindChild("02_letterTrigger") && thisTransform.parent.FindChild("02_letterTrigger").GetComponent<Letter>())
        {
            letterScript = thisTransform.parent.FindChild("02_letterTrigger").GetComponent<Letter>();
        }

        // The size comes from the trigger letter's box when one is found, otherwise from this
        // object's own BoxCollider2D. If neither exists, halfscale and center keep their previous
        // values.
        if (!defineSizeManually)
        {
            if (letterScript)
            {
                boxCollider = letterScript.gameObject.GetComponent<BoxCollider2D>();
            }
            else
            {
                boxCollider = GetComponent<BoxCollider2D>();
            }

            if (boxCollider)
            {
                halfscale = boxCollider.size / 2;
                center = boxCollider.offset;
            }

            // The trigger letter is initialised here if it has not run its own setup yet, so its
            // fields are ready before Update reads them.
            if (letterScript && letterScript.thisTransform == null)
            {
                letterScript.MyStart();
            }
        }

        letterIsGrounded = false;
        colliderOnGround = false;
        groundType = string.Empty;
        pushForce = Vector2.zero;
        pushDirection = 0;
        push = false;
        maxForce = 600;
        originalValues = GetComponent<OriginalValues>();
        startRotation = 0;
        physcisLerpIndex = 1;
        physicsLerpSpeed = 1;
        rotationLerpIndex = 1;
        rotationLerpSpeed = 4;
        letterGripped = false;
        letterLifted = false;
        letterInWater = false;
        scaleLetter = false;
        scaleSpeed = 0;
        letterDestroyed = false;
        originalParent = thisTransform.parent;
        GetInstatiationValuesManager();
        world = GameObject.FindGameObjectWithTag("world").GetComponent<World>();
        wordCraftScript = world.GetComponent<WordCraft>();
        parent = world.spawnParent;

        firstGroundCollision = false;
        groundCollisionForAudio = true;
        groundCollisionForPhysics = false;
        fallingVelocity = 0;
        collisionTime = 0;

        // Landing sounds stay off for the first 2 seconds, so a letter dropping into place at
        // spawn makes no hit sound.
        StartCoroutine(Wait.CallMethod(2, "ActivateGroundCollisions", gameObject));
        letterThrownNoColliders = false;
        throwDirection = 0;
        scramblerPosition = Vector3.zero;

        // Set by RespawnLetter before it calls Setup, so only respawned copies play one of the
        // letter clips 2 or 3 and enter the animator's respawn state.
        if(respawn)
        {
            int c = Random.Range(2,4);
            Sound.ReplaceClipAndPlayAudio(audiosources[1], AudioMixer.staticLetterAudio[c], AudioMixer.staticLetterVolume[c]);
            myAnimator.SetBool("respawn", true);
        }

        overEdgePushForce = new Vector2(8000,0);
        enableColliders = true;
        pushTimer = 0;
        iceDrag = 4;
        brakeLetter = false;
        brakeSpeed = 0;
        forceKinematic = false;
        Transform lightTransform = thisTransform.FindChild("Point light");
        if (lightTransform)
        {
            lightObject = lightTransform.gameObject;
        }
        keepOriginalParent = false;
        keepAlienParenthood = false;
        lerpToDefinedPosition = false;
        startPosition = Vector3.zero;
        definedPositionTransform = null;
        lerpToDefinedPositionSpeed = 0;
        lerpToDefinedPositionIndex = 0;

        worldScript = GameObject.FindWithTag("world").GetComponent<World>();
        GetWcCollider();
        activateWcCollider = false;
        GetSoundMaterial();

        repositionOnTouch = true;
        constrainInX = false;
        constrainPositionInX = 0;
        letterIsInView = true;
        allComponentsEnabled = true;
        StartCoroutine(StartInViewCheck());
        GetAllColliders();
        GetAllSpriteRenderers();
        letterIsInAnimationContainer = false;
        switchedToOneCollider = false;
        letterIsPartOfLie = false;
        monsterCraftingLocked = false;
        buildingMonster = false;
        inCensorTrigger = false;

        StartCoroutine(AddHangingTorque());
        letterIsPartOfGoo = false;
    }

    /// <summary>
    /// Trap, spike, platform and container triggers are ignored while the letter is out of view or
    /// the component is disabled. The letterDestroyed checks stop a second overlap from starting
    /// another death.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (letterIsInView && enabled)
        {
            if (collider.tag == "trap_death" || collider.tag == "stone_death")
            {
                // Monster building skips only this smash death, not the other hazards.
                if (!letterDestroyed && !buildingMonster)
                {
                    DestroyLetter(2, "smash", null);
                    Sound.ReplaceClipAndPlayAudio(audiosources[1], AudioMixer.staticHeroDeathAudio[0], AudioMixer.staticHerodeathVolume[0]);
                }
            }

            else if (collider.tag == "spikes_death" || collider.tag == "lightning_death" || collider.tag == "fire_death" || collider.tag == "firerun")
            {
                //the longer its waitTime, the longer it will stay on the spikes
                if (!letterDestroyed)
                {
                    DestroyLetter(DynamicRespawnTime(), "destroy", null);
                    Sound.ReplaceClipAndPlayAudio(audiosources[1], AudioMixer.staticHeroDeathAudio[0], AudioMixer.staticHerodeathVolume[0]);
                }

                // This runs even when the letter is already destroyed. After a quarter second the
                // rope-held letter is made dynamic and the rope's spike death runs, while the rope
                // starts shrinking at once.
                Rope maybeRope = GetRopeIfLetterIsAttachedToOne();
                if (maybeRope)
                {
                    StartCoroutine(Wait.CallMethod(0.25f, () =>
                    {
                        thisRigisbody2D.isKinematic = false;
                        maybeRope.SpikesDeath();
                    }));
                    StartCoroutine(maybeRope.ShrinkRope());
                }
            }

            else if (collider.tag == "platform_death" && letterIsGrounded)
            {
                if (!letterDestroyed)
                {
                    DestroyLetter(2, "destroy", null);
                    Sound.ReplaceClipAndPlayAudio(audiosources[1], AudioMixer.staticHeroDeathAudio[0], AudioMixer.staticHerodeathVolume[0]);
                }
            }

            else if (collider.tag == "container_platform")
            {
                if (!letterDestroyed)
                {
                    // Setting doNotRespawn first makes RespawnLetter only destroy the old letter,
                    // with no copy made.
                    doNotRespawn = true;
                    DestroyLetter(2, "destroy", null);
                    Sound.ReplaceClipAndPlayAudio(audiosources[1], AudioMixer.staticHeroDeathAudio[0], AudioMixer.staticHerodeathVolume[0]);
                }
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (letterIsInView && enabled)
        {        
            if (letterDestroyed)
            {
                if (collision.collider.tag == "ground" || collision.collider.tag == "crush_ground")
                {
                    colliderOnGround = true;
                }
            }
        
            // A round "o" that is touched by a letter or the player loses its fixed angle and can
            // roll, unless it is in goo or part of a horizontal word craft.
            if (letterScript && letterScript.thisLetter == "o")
            {
                if (collision.collider.tag == "letter" || collision.collider.tag == "Player")
                {
                    if (!letterIsPartOfGoo && thisRigisbody2D && thisRigisbody2D.fixedAngle && letterScript.horizontalWCIndex == -1)
                    {
                        thisRigisbody2D.fixedAngle = false;
                    }
                }
            }

            // Collision sound is considered only when the letter is not already in the landed
            // audio state, or during the first 2 seconds. It also needs a fall faster than 0.5
            // downward and at least 0.2 seconds since the last landing sound.
            if (!groundCollisionForAudio || !firstGroundCollision)
            {
                if (fallingVelocity < -0.5f && CollisionTimePassed())
                {
                    PlayCollisionAudio(collision);
                }
            }
        }
    }

    /// <summary>
    /// Speed clamping and the boundary check run every physics step, even out of view. Falling
    /// speed is tracked only in view. Setting letterDestroyed before the call keeps the next step
    /// from destroying the letter again.
    /// </summary>
    void FixedUpdate()
    {
        SetTerminalVelocity();

        if(letterIsInView && !ignoreAllUpdates) GetFallingVelocity();

        if (!letterDestroyed)
        {
            if (World.Boundaries.IsOutside(this))
            {
                letterDestroyed = true;
                DestroyLetter(0.1f, "destroy", null);
            }
        }
    }

    void Update()
    {
        if(!ignoreAllUpdates)
        {
            if (letterIsInView)
            {
                // All collider, ground and word-craft work waits until the word craft cache is
                // ready. Until then only the physics, audio and lerp code below runs.
                if (WordCraft.wordcraftCached)
                {
                    EnableAllComponents(true);

                    if (!scaleLetter)
                    {
                        // Colliders go off before the raycasts and come back on further down only
                        // if the four flags allow. So a lifted, scaling or thrown letter stays
                        // without colliders for the whole frame.
                        CollidersEnabled(false);
                    }

                    Vector3 thisBottonPosition = (Vector3)BottomPosition();

                    // The ray starts one unit above the bottom point. It fills groundType and
                    // groundTransform by reference along with the grounded result.
                    letterIsGrounded = Rays.GroundCheck(new Vector3(thisBottonPosition.x, thisBottonPosition.y + 1, thisBottonPosition.z), halfscale.x, 1.5f, World.staticGroundLayer, ref groundType, ref groundTransform);

                    if (!letterLifted && repositionOnTouch && !letterScript.fixedLetter)
                    {
                        RepositionLetterOnGroundTouch(thisBottonPosition, World.staticGroundLayer);
                    }

                    if (!letterDestroyed)
                    {
                        CheckIfGroundMoves();
                    }

                    if (letterThrownNoColliders)
                    {
                        CheckLetterSides();
                    }

                    // While the hero pushes a letter that belongs to a horizontal word list, its
                    // height is held near the ground below, as described at ClampDistanceToGround.
                    if (letterScript && World.myHeroController != null)
                    {
                        if(letterScript.horizontalListIndex != -1 && World.myHeroController.pushLetter)
                        {
                            ClampDistanceToGround(thisBottonPosition, World.staticGroundLayer);
                        }
                    }

                    if (!letterLifted && enableColliders && !scaleLetter && !letterThrownNoColliders)
                    {
                        CollidersEnabled(true);
                    }

                    if (groundType != "fixed_angle_ground")
                    {
                        LetterOFixedAngle(true);
                    }
                    else if (!letterIsGrounded && !letterIsPartOfGoo)
                    {
						Debug.Log("LetterOFixedAngle");
                        LetterOFixedAngle(false);
                    }

                    if (letterScript && letterScript.activationRequired)
                    {
                        CheckLetterActivation();
                    }

                    if (letterScript && letterScript.thisTransform && letterScript.addLetterToWc) letterScript.AddLetterToWC();
                }

                // This runs before the drag lerp below, so while physcisLerpIndex is below 1 the
                // lerped drag is what stays for the frame.
                if (thisRigisbody2D && !letterInWater)
                {
                    if(!brakeLetter) ChangePhysicsAccordingToGround();
                }

                if (letterIsGrounded && groundCollisionForAudio)
                {
                    PlayMovingOnGroundSound();
                }
                else
                {
                    if (firstGroundCollision)
                    {
                        GroundCollisionForAudio(false);
                    }

                    GroundCollisionForPhysics(false);
                    audiosources[0].volume = 0;
                }

                // A short horizontal shove that lasts about 0.1 seconds. At 60 frames per second,
                // 8000 times 0.0167 gives about 133 force per frame over six or seven frames. The
                // 600 cap only applies when a frame is longer than 0.075 seconds.
                if (push)
                {
                    if (GetComponent<Rigidbody2D>())
                    {
                        pushTimer += Time.deltaTime;
                        pushForce.x = Mathf.Clamp(overEdgePushForce.x * Time.deltaTime, 0, maxForce);
                        GetComponent<Rigidbody2D>().AddForce(pushForce * pushDirection);
                        if (pushTimer > 0.1f)
                        {
                            push = false;
                            pushTimer = 0;
                        }
                    }
                }

                if (brakeLetter)
                {
                    BrakeLetter();
                }
                else
                {
                    // Braking takes priority. Otherwise gravity eases from 5 and drag from 1 back
                    // to their original values. At physicsLerpSpeed 1 this takes one second from
                    // an index of 0.
                    if (physcisLerpIndex != 1)
                    {
                        physcisLerpIndex = Mathf.Clamp(physcisLerpIndex += physicsLerpSpeed * Time.deltaTime, 0, 1);

                        if (GetComponent<Rigidbody2D>())
                        {
                            GetComponent<Rigidbody2D>().gravityScale = Mathf.Lerp(5.0f, originalValues.letterGravityScale, physcisLerpIndex);
                            GetComponent<Rigidbody2D>().drag = Mathf.Lerp(1, originalValues.letterLinearDrag, physcisLerpIndex);
                        }
                    }
                }

                // Eases the z angle from startRotation back to upright. The end value is 360
                // instead of 0 when the current angle is above 180, and both mean upright.
                if (rotationLerpIndex != 1)
                {
                    rotationLerpIndex = Mathf.Clamp(rotationLerpIndex += rotationLerpSpeed * Time.deltaTime, 0, 1);

                    int endValue = 0;

                    if (thisTransform.eulerAngles.z > 180)
                    {
                        endValue = 360;
                    }

                    float theta = Mathf.Lerp(startRotation, endValue, rotationLerpIndex);
                    Vector3 letterEuler = new Vector3(0, 0, theta);
                    thisTransform.eulerAngles = letterEuler;
                }

                if (scaleLetter)
                {
                    Scale(scaleSpeed);
                }

                if (lerpToDefinedPosition)
                {
                    LerpToDefinedPosition();
                }

                if (constrainInX)
                {
                    HorizontalConstrain();
                }
            }

            else
            {
                if (letterScript && letterScript.addLetterToWc)
                    letterScript.RemoveLetterFromWC();

                EnableAllComponents(false);
            }

            // This runs even out of view. Because && binds tighter than ||, the lock applies in
            // chapter 2 segment 10 or in chapter 1 segment 8.
            if (forceKinematic)
            {
                if (Menu.chapterNumber == 2 && Menu.segmentNumber == 10 || Menu.chapterNumber == 1 && Menu.segmentNumber == 8)
                {
                    if (!thisRigisbody2D.isKinematic)
                    {
                        thisRigisbody2D.isKinematic = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// While the letter is held in a wall press, the press check runs with the letter's own
    /// colliders off. Afterwards they come back under the same conditions Update uses.
    /// </summary>
    void LateUpdate()
    {
        if(!ignoreAllUpdates)
        {
            if (letterIsInView)
            {
                if (pressWallsCheckScript && pressWallsCheckScript.transformIsInWallPress)
                {
                    CollidersEnabled(false);

                    pressWallsCheckScript.CheckPressWalls();

                    if (!letterLifted && enableColliders && !scaleLetter && !letterThrownNoColliders)
                    {
                        CollidersEnabled(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only vertical speed is capped. For example, -42 becomes -30, and horizontal speed is left
    /// unchanged.
    /// </summary>
    void SetTerminalVelocity()
    {
        if (thisRigisbody2D)
        {
            Vector2 thisLinearVelocity = thisRigisbody2D.velocity;  

            if (thisLinearVelocity.y < -30 || thisLinearVelocity.y > 30)
            {
                thisLinearVelocity.y = Mathf.Clamp(thisLinearVelocity.y, -30, 30);
                thisRigisbody2D.velocity = thisLinearVelocity;
            }
        }
    }

    /// <summary>
    /// Looks two levels up, at the letter's root's parent, for a child named "rope". It returns
    /// null when there is no such ancestor or child, but it needs the letter's own parent to exist.
    /// </summary>
    Rope GetRopeIfLetterIsAttachedToOne()
    {
        Transform masterTransform = thisTransform.parent.parent;

        if (!masterTransform)
        {
            return null;
        }

        Transform ropeContainer = masterTransform.FindChild("rope");

        if (!ropeContainer)
        {
            return null;
        }

        return ropeContainer.GetComponent<Rope>();
    }

    /// <summary>
    /// Waits half a second, then sets letterIsInView true once per second, starting one second
    /// later.
    /// </summary>
    IEnumerator StartInViewCheck()
    {
        yield return new WaitForSeconds(0.5f);
        InvokeRepeating("CheckIfInView", 1, 1);
    }

    /// <summary>
    /// Return true if the Letter is moving.
    /// </summary>
    bool LetterIsMoving()
    {
        // Either axis above 0.5 in magnitude counts as moving.
        if (thisRigisbody2D)
        {                
            if (Mathf.Abs(thisRigisbody2D.velocity.x) > 0.5f)
            {
                return true;
            }

            if (Mathf.Abs(thisRigisbody2D.velocity.y) > 0.5f)
            {
                return true;
            }
        }

        return false;
    }

    void CheckIfInView()
    {
        letterIsInView = true;
    }

    /// <summary>
    /// Letters that die while the tear animation runs stay on the hazard for 5 seconds instead of
    /// 2.
    /// </summary>
    float DynamicRespawnTime()
    {
        return WordScrambler.tearAnimationRunning ? 5 : 2f;
    }

    public void ResetSonarsHWcI()
    {
        if (letterScript.goldenSonar)
        {
            letterScript.goldenSonar.GetComponent<Sonar>().ResetHWcI();
        }

        if (letterScript.whiteBubbleSonar)
        {
            letterScript.whiteBubbleSonar.GetComponent<Sonar>().ResetHWcI();
        }
    }

    /// <summary>
    /// Disabling deparents easter eggs before the trigger letter is deactivated, returns the letter
    /// to its original parent and resets the sonars. Enabling wakes the body first. The sleep call
    /// at the end repeats on every disable call while the body is awake, even when the state did
    /// not change.
    /// </summary>
    void EnableAllComponents(bool condition)
    {
        if(allComponentsEnabled != condition)
        {
            if(!condition)
            {
                letterScript.myEasterEgg.DeparentAllEasterEggs();
            }
            else
            {
                PhysicsManager.WakeUpRigidBody2D(thisRigisbody2D);
            }

            allComponentsEnabled = condition;

            EnableAll2DColliders(condition);
            myAnimator.enabled = condition;
            pressWallsCheckScript.enabled = condition;

            if (originalValues)
            {
                originalValues.enabled = condition;
            }

            letterScript.gameObject.SetActive(condition);
            EnableAllAudioSources(condition);
            EnableAllSprites(condition);

            if(!condition)
            {
                if (thisTransform.parent != originalParent)
                {
                    thisTransform.parent = originalParent;
                }

                ResetSonarsHWcI();
            }
        }

        if(!condition && thisRigisbody2D && !thisRigisbody2D.IsSleeping())
        {
            PhysicsManager.PutRigidBody2DToSleep(thisRigisbody2D);
        }
    }

    public void ReSpawnPosition(Vector3 myPosition)
    {
        spawnPosition = myPosition;
    }

    public void GetAnimator()
    {
        if (myAnimator == null)
        {
            myAnimator = GetComponent<Animator>();
        }
    }

    /// <summary>
    /// Used while the thrown letter has no colliders. When a ray toward the throw side finds
    /// ground, colliders come back on and the thrown state ends.
    /// </summary>
    void CheckLetterSides()
    {
        Transform mygroundSides = Rays.RayHit(new Vector3(thisTransform.position.x, thisTransform.position.y + 0.75f), new Vector3(thisTransform.position.x + throwDirection, thisTransform.position.y + 0.5f), 2, World.staticGroundLayer, false);

        if (mygroundSides)
        {
            letterThrownNoColliders = false;
            CollidersEnabled(true);
        }
    }

    void GetAudioSources()
    {
        // Both sources use 3D sound, with full volume within 15 units falling linearly to 60, and
        // no Doppler.
        audiosources = new AudioSource[2];

        for(int i = 0; i < audiosources.Length; i++)
        {
            audiosources[i] = gameObject.AddComponent<AudioSource>();
            audiosources[i].playOnAwake = false;
            audiosources[i].spatialBlend = 1;
            audiosources[i].minDistance = 15;
            audiosources[i].maxDistance = 60;
            audiosources[i].rolloffMode = AudioRolloffMode.Linear;
            audiosources[i].spread = 180;
            audiosources[i].dopplerLevel = 0;
        }
    }

    /// <summary>
    /// The letter "o" uses rolling clip 1 and every other letter uses clip 0. The clip is replaced
    /// only when it differs, so repeated calls do not restart it.
    /// </summary>
    void GetMovingOnGroundAudio()
    {
        movingOnGroundAudioIndex = 0;

        if (letterScript && letterScript.thisLetter == "o")
        {
            movingOnGroundAudioIndex = 1;
        }

        if (audiosources[0].clip != AudioMixer.staticLetterAudio[movingOnGroundAudioIndex])
        {
            Sound.ReplaceClipAndPlayAudio(audiosources[0], AudioMixer.staticLetterAudio[movingOnGroundAudioIndex], 0, true, 0, true);
        }
    }

    void GetInstatiationValuesManager()
    {
        instantiationValues = originalParent.GetComponent<InstantiationValuesManager>();
    }

    public void SetResetOnDeathBool(bool reset)
    {
        instantiationValues.resetOnDeath = reset;
    }

    void SetInstantiationindex(int index)
    {
        instantiationValues.instantiationIndex = index;
    }

    /// <summary>
    /// Only ever moves the value lower. For example, a fall peaking at -12 keeps -12 until a
    /// landing sound resets it.
    /// </summary>
    void GetFallingVelocity()
    {
        if (thisRigisbody2D)
        {
            if (thisRigisbody2D.velocity.y < fallingVelocity)
            {
                fallingVelocity = thisRigisbody2D.velocity.y;
            }
        }

    }

    /// <summary>
    /// Int Random.Range excludes the upper bound. A fall faster than 10 picks the heavy clips 2 or
    /// 3, and anything slower picks 0 or 1.
    /// </summary>
    int HitAudioIndex()
    {    
        return fallingVelocity < -10 ? Random.Range(2,4) : Random.Range(0, 2);
    }

    void PlayGroundHitAudio()
    {
        int hitAudioIndex = HitAudioIndex();

        // The clip is reused when it is already loaded, so only the volume and playback are reset.
        if (audiosources[1].clip == AudioMixer.staticLetterLandAudio[hitAudioIndex])
        {
            Sound.PlayAudio(audiosources[1], AudioMixer.staticLetterLandVolume[hitAudioIndex], false, 0, false);
        }
        else
        {
            Sound.ReplaceClipAndPlayAudio(audiosources[1], AudioMixer.staticLetterLandAudio[hitAudioIndex], AudioMixer.staticLetterLandVolume[hitAudioIndex], false, 0, false);
        }
    }

    bool CollisionTimePassed()
    {
        return Time.time - collisionTime > 0.2f;
    }

    /// <summary>
    /// Contacts below the bottom line count as ground. That line is 0.45 below the pivot, or 0.015
    /// above it for the "falling_s" letter. The first qualifying contact plays the hit, loads the
    /// rolling clip, marks the letter landed and restarts the 0.2 second gap. Later contacts only
    /// make sure a rolling clip is loaded.
    /// </summary>
    void PlayCollisionAudio(Collision2D collision)
    {
        Vector2 bottomPoint = new Vector2(thisTransform.position.x, thisTransform.position.y);

        if(letterScript && letterScript.specialDescription == "falling_s")
        {
            bottomPoint.y += 0.015f;
        } 
        else
        {
            bottomPoint.y -= 0.45f;
        }

        foreach (ContactPoint2D contact in collision.contacts)
        {      
            if (contact.point.y < bottomPoint.y)
            {
                if (!groundCollisionForAudio && !letterInWater && firstGroundCollision)
                {
                    PlayGroundHitAudio();
                    GetMovingOnGroundAudio();
                    groundCollisionForAudio = true;
                    fallingVelocity = 0;

                    collisionTime = Time.time;
                    break;
                }
                else 
                {
                    if (!audiosources[0].clip) GetMovingOnGroundAudio();
                }
            }
        }
    }

    void GroundCollisionForAudio(bool condition)
    {
        if (groundCollisionForAudio != condition)
        {
            groundCollisionForAudio = condition;
        }
    }

    void GroundCollisionForPhysics(bool condition)
    {
        if (groundCollisionForPhysics != condition)
        {
            groundCollisionForPhysics = condition;
        }
    }

    /// <summary>
    /// Casts one unit down from the bottom point and clamps the pivot's height to between half a
    /// unit below and one unit above the hit. With a hit at y 2, the letter stays between 1.5 and
    /// 3. A zero hit point is treated as no hit.
    /// </summary>
    public void ClampDistanceToGround(Vector3 thisBottonPosition, LayerMask groundMask)
    {
        Vector3 endpoint = new Vector3(thisBottonPosition.x, thisBottonPosition.y - 1, thisBottonPosition.z);

        Vector2 rayHitPoint = Rays.RayHitPoint(thisBottonPosition, endpoint, 1, groundMask, true);

        if (rayHitPoint != Vector2.zero)
        {
            Vector3 thisNewTransformPosition = thisTransform.position;
            Vector3 thisHitPoint = new Vector3(rayHitPoint.x, rayHitPoint.y + 1, 0);

            Debug.DrawLine(new Vector3(rayHitPoint.x, rayHitPoint.y - 0.5f, 0), thisHitPoint);
            thisNewTransformPosition.y = Mathf.Clamp(thisNewTransformPosition.y, rayHitPoint.y - 0.5f, thisHitPoint.y);
            thisTransform.position = thisNewTransformPosition;
        }
    }

    /// <summary>
    /// Snaps only when the ground is found within 0.2 in absolute height of the bottom point. It
    /// moves the letter so the bottom point sits 0.08 above the hit. For example, pivot 5, bottom
    /// 4.5 and hit 4.4 give a new pivot of 4.98.
    /// </summary>
    public void PutLetterOnGround(Vector3 thisBottonPosition, LayerMask groundMask)
    {
        Vector3 endpoint = new Vector3(thisBottonPosition.x, thisBottonPosition.y - 1, thisBottonPosition.z);

        Vector2 rayHitPoint = Rays.RayHitPoint(thisBottonPosition, endpoint, 1, groundMask, true);

        if (rayHitPoint != Vector2.zero && Mathf.Abs(Mathf.Abs(rayHitPoint.y) - Mathf.Abs(thisBottonPosition.y)) < 0.2f)
        {
            Vector3 thisNewTransformPosition = thisTransform.position;
            thisNewTransformPosition.y = rayHitPoint.y + thisNewTransformPosition.y - thisBottonPosition.y + 0.08f;
            thisTransform.position = thisNewTransformPosition;
        }
    }

    /// <summary>
    /// Snaps once per landing. The physics flag stays set until Update sees the letter leave the
    /// ground.
    /// </summary>
    void RepositionLetterOnGroundTouch(Vector3 thisBottonPosition, LayerMask groundMask)
    {
        if (letterIsGrounded && !groundCollisionForPhysics)
        {
            groundCollisionForPhysics = true;
            PutLetterOnGround(thisBottonPosition, groundMask);
        }                 
    }

    /// <summary>
    /// Called by name through Wait.CallMethod 2 seconds after Setup.
    /// </summary>
    void ActivateGroundCollisions()
    {
        firstGroundCollision = true;
    }

    public void GoToJustWord(bool condition)
    {
        if (myAnimator)
        {
            myAnimator.SetBool("justWord", condition);
        }
    }

    public void GoToWordCraft(bool condition)
    {
        myAnimator.SetBool("activate", condition);
    }

    /// <summary>
    /// Turning teleport on sets the bool and also fires the trigger. Turning it off only clears the
    /// bool.
    /// </summary>
    public void GoToTelePort(bool condition)
    {
        myAnimator.SetBool("teleport", condition);

        if(condition)
        {
            myAnimator.SetTrigger("teleportTrigger");
        }
    }

    public void GoToLeapOfFaith()
    {
        myAnimator.SetTrigger("leap_of_faith");
    }

    public void GoToLeapOfFaithIdLe()
    {
        myAnimator.SetTrigger("leap_of_faith_idle");
    }

    public void GoToFearEffect(bool condition)
    {
        if (myAnimator)
        {
            myAnimator.SetBool("fear", condition);
        }

        // The flag is stored even when there is no animator to show the effect.
        fearEffect = condition;
    }

    public void GoToSpawnsor()
    {
        myAnimator.SetTrigger("spawnsor");
    }

    public void SwitchToFixedground()
    {   
        gameObject.layer = 9;
        thisTransform.tag = "letter";
    }

    public void IgnoreHero()
    {
        if (gameObject)
        {
            gameObject.layer = 27;
        }

        thisTransform.tag = "Untagged";
    }

    public void ThrowLetterRight()
    {
        ThrowLetter(true);
    }

    public void ThrowLetterLeft()
    {
        ThrowLetter(false);
    }

    /// <summary>
    /// Does nothing once the letter is already scaling away. A letter in a horizontal word takes
    /// every letter of that word with it, each resetting its sonars. A lone letter is kicked by
    /// itself.
    /// </summary>
    void ThrowLetter(bool right)
    {
        int direction = right == true ? 1 : -1;

        if (!scaleLetter)
        {
            if (letterScript.horizontalListIndex != -1)
            {
                foreach (Letter wcLetter in WordCraft.horizontalWordsLetters[letterScript.horizontalListIndex])
                {
                    LetterBehaviour wcLetterBehaviour = wcLetter.letterBehaviour;
                    wcLetterBehaviour.KickOutOfScreen(direction);
                    wcLetterBehaviour.ResetSonars();
                }
            }
            else
            {
                KickOutOfScreen(direction);
            }
        }
    }

    /// <summary>
    /// Picks one of the letter clips 5 to 12, since the int upper bound is excluded.
    /// </summary>
    void PlayDestroySound(bool play)
    {
        if (play)
        {
            int c = Random.Range(5, 13);
            Sound.ReplaceClipAndPlayAudio(audiosources[1], AudioMixer.staticLetterAudio[c], AudioMixer.staticLetterVolume[c]);
        }
    }

    /// <summary>
    /// After the delay, the letter is moved to the given position and frozen. It skips all updates
    /// and is forced kinematic until ResetLetterInSeconds clears those flags.
    /// </summary>
    IEnumerator RepositionLetterIn(float seconds, Vector3 newPosition)
    {
        yield return new WaitForSeconds(seconds);
        thisTransform.position = newPosition;
        ignoreAllUpdates = true;
        forceKinematic = true;
    }

    public IEnumerator ResetLetterInSeconds(float seconds)
    {        
        yield return new WaitForSeconds(seconds);     
        Debug.Log("reset letter");
        ignoreAllUpdates = false;
        thisRigisbody2D.isKinematic = false;
        forceKinematic = false;
        absoluteFixed = false;
        letterIsInAnimationContainer = false;
        keepOriginalParent = false;
    }

    /// <summary>
    /// The animator is switched on so the destroy trigger plays even when the out-of-view pass
    /// disabled it. Alien parenthood is cleared before reparenting so the letter returns to its
    /// original root, which JustDestroyLetter later removes. Only "smash", "destroy" and "press"
    /// play a destroy sound. The letter is moved to fixed coordinates after 1.5 seconds and
    /// respawned after waitTime.
    /// </summary>
    public void DestroyLetter(float waitTime, string destroyType, Censor censorScript)
    {   
        if (myAnimator)
        {
            if (!myAnimator.enabled) myAnimator.enabled = true;
        }

        letterDestroyed = true;
        keepAlienParenthood = false;
        ParentToOriginalParent(true);

        if (destroyType != string.Empty)
        {
            myAnimator.SetTrigger(destroyType);
        }

        PlayDestroySound(destroyType == "smash" || destroyType == "destroy" || destroyType == "press" ? true : false);

        ResetConnectedScripts(censorScript);
        ResetMovingGroundParenting();
        MakeKinematic();

        // Clearing this keeps Update and LateUpdate from switching colliders back on during the
        // death animation.
        enableColliders = false;
        StartCoroutine(RepositionLetterIn(1.5f, new Vector3(-200,230,0)));
        StartCoroutine(RespawnLetter(waitTime));
    }

    /// <summary>
    /// Resets every letter of the given horizontal word through the word craft script, using the
    /// "activate" reset.
    /// </summary>
    void ResetConnectedLetters(int listIndex)
    {
        for (int i = 0; i < WordCraft.horizontalWordsLetters[listIndex].Count; i++)
        {
            wordCraftScript.ResetLetter(WordCraft.horizontalWordsLetters[listIndex][i], "activate");
        }
    }

    public void ResetSonars()
    {
        if (letterScript.goldenSonar)
        {
            letterScript.wordcraftScript.ResetGoldenSonarWithLetter(letterScript);
        }

        if (letterScript.whiteBubbleSonar)
        {
            letterScript.wordcraftScript.ResetWhiteBubbleSonarWithLetter(letterScript);
        }
    }

    /// <summary>
    /// A letter inside a horizontal word craft switches that asset off and resets its whole word
    /// before leaving word craft permanently. It is also removed from the list of its machine's
    /// letters, if a machine made it.
    /// </summary>
    void ResetConnectedScripts(Censor censorScript)
    {
        if (World.ObjectIsWCLetter(thisTransform.parent.gameObject))
        {
            if (letterScript.horizontalWCIndex != -1)
            {
                letterScript.wordcraftScript.ActivateAsset(WordCraft.staticWCAssets[letterScript.horizontalWCIndex], false, WordCraft.horizontalWordCrafts[letterScript.horizontalListIndex], null);
                ResetConnectedLetters(letterScript.horizontalListIndex);
            }

            letterScript.RemoveFromWCForEver();
        }

        if (useMachineScript)
        {
            useMachineScript.instantiatedLetterBehaviourScripts.Remove(this);
        }

        ResetSonars();
    }

    /// <summary>
    /// Destroys the letter's parent object, and with it this letter.
    /// </summary>
    void JustDestroyLetter()
    {
        Destroy(thisTransform.parent.gameObject);
    }

    /// <summary>
    /// The "falling_s" letter uses its special prefab. Every other letter is looked up by its
    /// character in the world's prefab table.
    /// </summary>
    GameObject LetterPrefab()
    {
        GameObject letterPrefab = null;

        if(letterScript.specialDescription == "falling_s")
        {
            letterPrefab = SpecialPrefabs.staticSpecialPrefabs["letter__falling_s"];
        }
        else
        {
            letterPrefab = World.letterPrefabs[letterScript.thisLetter];
        }

        return letterPrefab;
    }

    /// <summary>
    /// The new letter takes over this letter's place in the camera's list and starts in the fear
    /// state, using its own animator.
    /// </summary>
    void ConfigurefearEffect(LetterBehaviour newLetterBehaviour, Transform masterLetter)
    {
        newLetterBehaviour.myAnimator = masterLetter.GetComponent<Animator>();
        newLetterBehaviour.GoToFearEffect(true);

        MainCamera mainCamScript = Camera.main.GetComponent<MainCamera>();
        mainCamScript.letterBehaviours.Remove(this);
        mainCamScript.letterBehaviours.Add(newLetterBehaviour);
    }

    /// <summary>
    /// The copy is placed 2 units above spawnPosition, and Setup(-2) records that height minus 2. A
    /// spawn point at (10, 3) therefore gives a copy at (10, 5) that remembers (10, 3). The new
    /// trigger letter stays out of word craft until ResetRespawn adds it. The old letter is
    /// destroyed whether or not a copy was made.
    /// </summary>
    IEnumerator RespawnLetter(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        if (!doNotRespawn)
        {
            Vector3 mySpawnPosition = spawnPosition;
            float verticalPositionCorrection = 2.0f;
          
            mySpawnPosition.y += verticalPositionCorrection;

            GameObject newLetter = Instantiate(LetterPrefab(), mySpawnPosition, Quaternion.identity);
            Transform masterLetter = newLetter.GetComponent<LetterChilds>().masterLetter;

            // A respawned falling "s" goes under the trap trigger, and becomes that trigger's
            // first object and first word craft letter.
            if(letterScript.specialDescription == "falling_s")
            {
                parent = GameObject.FindGameObjectWithTag("trap_trigger").transform;

                Trigger triggerScript = parent.GetComponent<Trigger>();
                LetterChilds letterChildsScript = newLetter.GetComponent<LetterChilds>();

                triggerScript.triggerObjects[0] = letterChildsScript.masterLetter.gameObject;
                triggerScript.wordCraftLetters[0] = letterChildsScript.triggerLetter.GetComponent<Letter>();
            }

            newLetter.transform.parent = parent;
            LetterBehaviour newLetterBehaviour = masterLetter.GetComponent<LetterBehaviour>();
            newLetterBehaviour.respawn = true;

            newLetter.GetComponent<LetterChilds>().triggerLetter.GetComponent<Letter>().addLetterToWc = false;

            newLetterBehaviour.Setup(-verticalPositionCorrection);
            newLetterBehaviour.SetResetOnDeathBool(instantiationValues.resetOnDeath);
            newLetterBehaviour.SetInstantiationindex(instantiationValues.instantiationIndex);

            // An index of -1 means the letter was not among the world's spawn objects. The copy is
            // tracked in one of two world lists by resetOnDeath. Otherwise it takes the old
            // letter's slot, except for the falling "s".
            if (instantiationValues.instantiationIndex == -1)
            {
                if (instantiationValues.resetOnDeath)
                {
                    World.destroyOnDeathAdditionalGameObjects.Add(newLetter);
                }
                else
                {
                    World.additionalGameObjects.Add(newLetter);
                }
            }
            else if(letterScript.specialDescription != "falling_s")
            {
                world.spawnObjects[instantiationValues.instantiationIndex] = newLetter;
            }

            if (World.heroIsIntoxicated)
            {
                ConfigurefearEffect(newLetterBehaviour, masterLetter);
            }
        }

        JustDestroyLetter();  
    }

    /// <summary>
    /// Without a pivot on ground, the point is half the box height below the pivot plus 0.13. For
    /// example, a pivot at 3 with halfscale.y 0.5 gives 2.63. With the pivot on the ground it is
    /// 0.07 above the pivot. x always adds the collider offset.
    /// </summary>
    Vector2 BottomPosition()
    {
        if (!pivotIsOnGround)
        {
            bottomPosition = new Vector2(thisTransform.position.x + center.x, thisTransform.position.y - halfscale.y + 0.13f);
        }
        else
        {
            bottomPosition = new Vector2(thisTransform.position.x + center.x, thisTransform.position.y + 0.07f);
        }

        return bottomPosition;
    }

    /// <summary>
    /// Only colliders on this object are switched, not those on children such as the word craft
    /// collider.
    /// </summary>
    public void CollidersEnabled(bool condition)
    {
        Collider2D[] theseColliders = GetComponents<Collider2D>();

        foreach (Collider2D collider in theseColliders)
        {
            collider.enabled = condition;
        }
    }

    IEnumerator TimedCollidersEnabled(bool condition, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        CollidersEnabled(condition);
    }

    /// <summary>
    /// Only direct children with a SpriteRenderer are changed, after the delay.
    /// </summary>
    IEnumerator ChangeSortingLayer(string layerName, int sortingOrder, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        for (int i = 0; i < thisTransform.childCount; i++)
        {
            Transform child = thisTransform.GetChild(i);
            if (child.GetComponent<SpriteRenderer>())
            {
                SpriteRenderer childSpriteRenderer = child.GetComponent<SpriteRenderer>();

                childSpriteRenderer.sortingLayerName = layerName;
                childSpriteRenderer.sortingOrder = sortingOrder;
            }     
        }
    }

    /// <summary>
    /// Shrinks x and y by scaleSpeed per second and clamps them to between 0.1 and 1. At speed 0.3
    /// a full-size letter reaches 0.1 after 3 seconds. A scale above 1 is cut to 1 on the first
    /// call.
    /// </summary>
    void Scale(float scaleSpeed)
    {
        Vector3 thisScale = thisTransform.localScale;
        float minScale = 0.1f;
        thisScale -= new Vector3(scaleSpeed, scaleSpeed, 1) * Time.deltaTime;
        thisScale.x = Mathf.Clamp(thisScale.x, minScale, 1f);
        thisScale.y = Mathf.Clamp(thisScale.y, minScale, 1f);
        thisScale.z = Mathf.Clamp(thisScale.z, minScale, 1f);
        thisTransform.localScale = thisScale;
    }

    public void MakeDynamic()
    {
        if (thisRigisbody2D && thisRigisbody2D.isKinematic)
        {
            thisRigisbody2D.isKinematic = false;
            thisRigisbody2D.WakeUp();
        }
    }

    public void MakeKinematic()
    {
        if (thisRigisbody2D && !thisRigisbody2D.isKinematic)
        {
            thisRigisbody2D.isKinematic = true;
        }
    }

    public IEnumerator MakeKinematic(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        MakeKinematic();
    }

    /// <summary>
    /// After 0.1 seconds the letter becomes dynamic and its speed is cleared. Gravity restarts at 5
    /// and drag at 1 and ease back over the lerp. The letter is launched with 2000 sideways and
    /// 2000 to 3199 up, or 4000 to 5199 for "o", and spun by the up force divided by 50. It loses
    /// its colliders and becomes kinematic after 5 seconds.
    /// </summary>
    IEnumerator ApplyForces(int direction)
    {
        yield return new WaitForSeconds(0.1f);

        Rigidbody2D thisRigidBody = GetComponent<Rigidbody2D>();
        thisRigidBody.isKinematic = false;
        thisRigidBody.velocity = Vector2.zero;
        physcisLerpIndex = 0;

        StartCoroutine(ChangeSortingLayer("Asstes_behind_floor", 900, 0.5f));

        float yForce = Random.Range(2000, 3200);

        if (letterScript.thisLetter == "o")
        {
            yForce = Random.Range(4000, 5200);
        }

        thisRigidBody.AddForce(new Vector2(2000 * direction, yForce));
        thisRigidBody.fixedAngle = false;
        thisRigidBody.AddTorque(yForce / 50f);

        CollidersEnabled(false);
        StartCoroutine(MakeKinematic(5));
    }

    /// <summary>
    /// Clearing enableColliders and setting scaleLetter keeps Update from restoring colliders. The
    /// shrink speed of 0.2 to 0.5 takes a full-size letter down to 0.1 in 1.8 to 4.5 seconds.
    /// </summary>
    public void KickOutOfScreen(int direction)
    {
        enableColliders = false;
        ActivateWcCollider(false);
        scaleLetter = true;
        scaleSpeed = Random.Range(0.2f, 0.5f);

        if(letterScript.addLetterToWc)
        {
            letterScript.RemoveFromWCForEver();
        }
      
        StartCoroutine(ApplyForces(direction));
    }

    void InstantiateStrapParticles()
    {
        Vector3 particlesPosition = thisTransform.position;
        particlesPosition.y += halfscale.y;
        GameObject strapParticles_ = Instantiate(strapParticles, particlesPosition, Quaternion.identity);
        strapParticles_.transform.parent = thisTransform;
    }

    void InstantiateInkplosionParticles()
    {
        Vector3 particlesPosition = thisTransform.position;
        GameObject inkplosionParticles_ = Instantiate(inkplosionParticles, particlesPosition, Quaternion.identity);
        inkplosionParticles_.transform.parent = thisTransform;
    }

    /// <summary>
    /// Volume grows with horizontal speed up to the clip's set volume at 6.5. A speed of 3.25 gives
    /// half volume.
    /// </summary>
    void PlayMovingOnGroundSound()
    {   
        if (thisRigisbody2D)
        {
            //play sound
            float distanceToHero = 0;
            float lerpIndex = Mathf.Clamp(Mathf.Abs(thisRigisbody2D.velocity.x) / 6.5f, 0, 1);
            float newVolume = Mathf.Lerp(0, AudioMixer.staticLetterVolume[movingOnGroundAudioIndex], lerpIndex);

            audiosources[0].volume = newVolume;

        }
    }

    /// <summary>
    /// Letters that need activation are active only on "ice" ground. Word crafts are rechecked only
    /// when the state changes, not every frame.
    /// </summary>
    void CheckLetterActivation()
    {
        if (groundType == "ice")
        {
            if (!letterScript.letterActive)
            {
                letterScript.letterActive = true;
                letterScript.wordcraftScript.CheckWordCrafts();
            }
        }

        else
        {
            if (letterScript.letterActive)
            {
                letterScript.letterActive = false;
                letterScript.wordcraftScript.CheckWordCrafts();
            }
        }
    }

    /// <summary>
    /// Ice gives the fixed ice drag. Elsewhere the original drag comes back, except for the letter
    /// the hero is touching, which keeps whatever drag it has.
    /// </summary>
    void ChangePhysicsAccordingToGround()
    {
        if (groundType == "ice")
        {
            thisRigisbody2D.drag = iceDrag;
        }
        else
        {
            if (thisTransform != World.letterBeingTouched)
            {
                thisRigisbody2D.drag = originalValues.letterLinearDrag;
            }
        }
    }

    /// <summary>
    /// Update then skips the ground-based drag reset and raises drag by brakeSpeed each second. A
    /// speed of 10 adds 10 drag per second until brakeLetter is cleared.
    /// </summary>
    public void BrakeLetter(float thisBrakeSpeed)
    {
        brakeLetter = true;
        brakeSpeed = thisBrakeSpeed;
    }

    void BrakeLetter()
    {
        if (thisRigisbody2D)
        {   
            thisRigisbody2D.drag += brakeSpeed * Time.deltaTime;
        }
    }

    /// <summary>
    /// Clears the respawn state and puts the new letter back into word craft.
    /// </summary>
    void ResetRespawn()
    {
        myAnimator.SetBool("respawn", false);
        respawn = false;
        letterScript.AddLetterToWC();
        letterScript.addLetterToWc = true;
    }

    /// <summary>
    /// Every letter except "o" is retagged as a moving letter. An "o" is retagged only when asked.
    /// </summary>
    public void ParentToMovingGround(Transform movingGroundParent, bool reTagLetterO)
    {
        if (thisTransform.parent != movingGroundParent)
        {
            thisTransform.parent = movingGroundParent;

            if (letterScript.thisLetter != "o" || (letterScript.thisLetter == "o" && reTagLetterO))
            {
                thisTransform.tag = World.movingLetterTag;
            }
        }   
    }

    /// <summary>
    /// The letter rides moving ground, or another moving letter, only when upright and not lifted,
    /// and never on the letter the hero lifts. On any other ground it returns to its original
    /// parent unless alien parenthood is kept.
    /// </summary>
    void CheckIfGroundMoves()
    {   
        if (groundTransform && !letterLifted && !keepOriginalParent)
        {                  
            if (groundTransform.tag == World.movingGroundTag || groundTransform.tag == World.movingLetterTag)
            {
                if (groundTransform != World.letterLifted && thisTransform.eulerAngles == Vector3.zero)
                {
                    if (thisTransform.parent != groundTransform)
                    {
                        ParentToMovingGround(groundTransform, false);
                    }
                }
            }
            else
            {
                if (thisTransform.parent != originalParent && !keepAlienParenthood)
                {
                    ResetMovingGroundParenting();
                }
            }       
        }
    }

    public void ResetMovingGroundParenting()
    {
        thisTransform.parent = originalParent;
        thisTransform.tag = World.letterTag;
    }

    /// <summary>
    /// Water death takes 3 seconds and plays no destroy sound, because only smash, destroy and
    /// press do.
    /// </summary>
    public void Disolve()
    {
        letterInWater = true;
        DestroyLetter(3, "disolve", null);
    }

    /// <summary>
    /// Moves from startPosition toward the target's current position at lerpToDefinedPositionSpeed
    /// per second of index, and stops once the index reaches 1.
    /// </summary>
    void LerpToDefinedPosition()
    {
        lerpToDefinedPositionIndex = Mathf.Clamp(lerpToDefinedPositionIndex + Time.deltaTime * lerpToDefinedPositionSpeed, 0f, 1f);
        thisTransform.position = Vector3.Lerp(startPosition, definedPositionTransform.position, lerpToDefinedPositionIndex);

        if (lerpToDefinedPositionIndex == 1)
        {
            lerpToDefinedPosition = false;
        }
    }

    public IEnumerator EnableLetterSprite(bool condition, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);  

        if(!GetBuildingLieFailed()) 
            letterSprite.SetActive(condition);
    }

    /// <summary>
    /// Returns the letter to its original parent only when no alien parent is held.
    /// keepOriginalParent is changed only when that reparent actually happens.
    /// </summary>
    public void ParentToOriginalParent(bool keepOriginalParenthood)
    {
        if (thisTransform && thisTransform.parent != originalParent && !keepAlienParenthood)
        {
            thisTransform.parent = originalParent;
            keepOriginalParent = keepOriginalParenthood;
        }
    }

    /// <summary>
    /// The letter is brought back under its root first, so deactivating the root also hides the
    /// letter. Both are then moved to the origin.
    /// </summary>
    public void DeactivateLetter()
    {
        ParentToOriginalParent(true);
        originalParent.gameObject.SetActive(false);
        originalParent.position = Vector3.zero;
        thisTransform.position = Vector3.zero;
    }

    /// <summary>
    /// Refused while keepOriginalParent is set. A grounded letter is made kinematic before
    /// reparenting, and keepAlienParenthood stops later checks from undoing the new parent.
    /// </summary>
    public void ParentTo(Transform parent)
    {
        if (!keepOriginalParent)
        {
            if (letterIsGrounded && thisRigisbody2D)
            {
                thisRigisbody2D.isKinematic = true;
            }

            keepAlienParenthood = true;
            thisTransform.parent = parent.transform;
        }
    }

    /// <summary>
    /// A press death never respawns. The letter leaves word craft, its indexes are cleared, and its
    /// 3D colliders are switched off along with the 2D ones.
    /// </summary>
    void PressDestroy()
    {
        doNotRespawn = true;
        letterScript.RemoveFromWCForEver();
        letterScript.ResetWcIndexes();
        DestroyLetter(2, "press", null);
        ColliderManager.EnableAll3DColliders(thisTransform, false);
        enableColliders = false;
    }

    void EnablePhysics()
    {
        thisRigisbody2D.isKinematic = false;
        CollidersEnabled(true);
        enableColliders = true;
    }

    IEnumerator EnablePhysicsInSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        EnablePhysics();
    }

    /// <summary>
    /// Moves the letter and its trigger letter to the scrambler point, with z set to 0. Physics and
    /// colliders return 0.05 seconds later.
    /// </summary>
    void PutLetterInScramblerPosition()
    {
        ParentToOriginalParent(false);
        scramblerPosition.z = 0;
        thisTransform.position = scramblerPosition;
        letterScript.thisTransform.position = scramblerPosition;
        StartCoroutine(EnablePhysicsInSeconds(0.05f));
    }

    /// <summary>
    /// Changes only the letter "o", and only while its angle is currently fixed.
    /// </summary>
    void LetterOFixedAngle(bool condition)
    {
        if (letterScript.thisLetter == "o")
        {
            if (thisRigisbody2D && thisRigisbody2D.fixedAngle)
            {
                thisRigisbody2D.fixedAngle = condition;
            }
        }
    }

    public void EnableAnimator(bool condition)
    {
        if(myAnimator.enabled != condition)
        {
            myAnimator.enabled = condition;
        }
    }

    void GetWcCollider()
    {
        Transform wcchildTransform = thisTransform.FindChild("wc_Collider");

        if (wcchildTransform)
        {
            wcCollider = wcchildTransform.GetComponent<BoxCollider2D>();
        }
    }

    /// <summary>
    /// The word craft collider is handled only here, because EnableAll2DColliders never switches it
    /// on.
    /// </summary>
    public void ActivateWcCollider(bool condition)
    {   
        if (wcCollider && wcCollider.enabled != condition)
        {
            wcCollider.enabled = condition;
        }
    }

    public void ChangeWcColliderLayer(int layerIndex)
    {
        if (wcCollider)
        {
            wcCollider.gameObject.layer = layerIndex;
        }
    }

    void GetSoundMaterial()
    {
        thisSoundMaterial = gameObject.AddComponent<SoundMaterial>();
        thisSoundMaterial.thisMaterial = SoundMaterial.SoundMaterials.letter;
    }

    public void ReconfigureLetterO()
    {
        thisRigisbody2D.mass = 2;
        thisRigisbody2D.drag = 1.5f;
        thisRigisbody2D.angularDrag = 0.05f;
        thisRigisbody2D.gravityScale = 4;
        thisRigisbody2D.fixedAngle = true;
    }

    /// <summary>
    /// Gas lifts other letters only when they are fully still, and an "o" only when it is not
    /// rising faster than 0.03. If the hero touches this letter, the hero gets 1.5 times the
    /// vertical force and the letter is stopped. A force of (0, 1000) pushes the hero up by 1500.
    /// </summary>
    public void ApplyGasForce(Vector2 force)
    {
        if((letterScript.thisLetter != "o" && thisRigisbody2D.velocity == Vector2.zero) ||
            (letterScript.thisLetter == "o" && thisRigisbody2D.velocity.y < 0.03f))
        {
            thisRigisbody2D.isKinematic = false;
            thisRigisbody2D.AddForce(force);
        }

        if (World.letterBeingTouched == thisTransform)
        {
            World.hero.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, force.y * 1.5f));
            thisRigisbody2D.velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// The x position is recorded only on the first call, and HorizontalConstrain then restores it
    /// every frame.
    /// </summary>
    public void SetupHorizontalConstrain()
    {
        if (!constrainInX)
        {
            constrainInX = true;
            constrainPositionInX = thisTransform.position.x;
        }
    }

    void HorizontalConstrain()
    {
        Vector3 thisPosition = thisTransform.position;
        thisPosition.x = constrainPositionInX;
        thisTransform.position = thisPosition;
    }

    void GetAllColliders()
    {
        allColliders = thisTransform.GetComponentsInChildren<Collider2D>();
    }

    void GetAllSpriteRenderers()
    {
        allSpriteRenderers = thisTransform.GetComponentsInChildren<SpriteRenderer>();
    }

    /// <summary>
    /// Disabling switches off every collider, including the word craft one. Enabling skips the word
    /// craft collider so ActivateWcCollider alone decides its state.
    /// </summary>
    void EnableAll2DColliders(bool condition)
    {
        for (int i = 0; i < allColliders.Length; i++)
        {
            if (allColliders[i].enabled != condition)
            {
                if(!condition || condition && allColliders[i] != wcCollider)
                {
                    allColliders[i].enabled = condition;
                } 
            }
        }
    }

    void EnableAllSprites(bool condition)
    {
        for (int i = 0; i < allSpriteRenderers.Length; i++)
        {      
            allSpriteRenderers[i].enabled = condition;
        }
    }

    void EnableAllAudioSources(bool condition)
    {
        for (int i = 0; i < audiosources.Length; i++)
        {
            audiosources[i].enabled = condition;
        }
    }

    void DisableLight()
    {
        Light lightScrip = GetComponentInChildren<Light>();

        if (lightScrip)
        {
            Destroy(lightScrip.gameObject);
        }
    }

    public void AsignOriginalGravityScale()
    {
        if (thisRigisbody2D)
        {
            thisRigisbody2D.gravityScale = originalValues.letterGravityScale;
        }
    }

    /// <summary>
    /// Casts from the pivot toward the trigger bound on the given side. The length is the
    /// horizontal gap minus halftriggerIncrement plus 0.15. With the pivot at 0, the bound at 2 and
    /// an increment of 0.5, the length is 1.65.
    /// </summary>
    public bool WallHit(string letterBound)
    {
        bool hitWall = false;
        Vector2 firstpoint = new Vector2(thisTransform.position.x, thisTransform.position.y);
        float triggerBound = letterScript.TriggerBound(0, letterBound);
        Vector2 endpoint = new Vector2(triggerBound, thisTransform.position.y);

        float length = Mathf.Abs(thisTransform.position.x - triggerBound) - letterScript.halftriggerIncrement + 0.15f;

        hitWall = (bool)Rays.CastRay(firstpoint, endpoint, length, World.staticJustGround, true);

        return hitWall;
    }

    /// <summary>
    /// Every 3 or 4 seconds, since the int upper bound is excluded, a hanging letter gets a random
    /// torque of -15 to -11 or 10 to 14. The chain restarts itself only while hangingLetter is set,
    /// so detaching ends it.
    /// </summary>
    IEnumerator AddHangingTorque()
    {
        yield return new WaitForSeconds(Random.Range(3,5));

        if (hangingLetter)
        {
            int[] randomTorque = { Random.Range(-15, -10), Random.Range(10,15) };

            if (thisRigisbody2D)
            {
                thisRigisbody2D.AddTorque(randomTorque[Random.Range(0,2)]);
            }

            StartCoroutine(AddHangingTorque());
        }
    }

    /// <summary>
    /// The hinge is removed and the rigidbody values are reapplied with rotation frozen. Resetting
    /// rotationLerpIndex makes Update ease the letter upright. The rope shrinks, and an attached
    /// ReplaceInstantiationAsset swaps the asset.
    /// </summary>
    public void DetachFromRope(Rope ropeScript)
    {
        hangingLetter = false;
        Destroy(GetComponent<HingeJoint2D>());
        originalValues.aplyRigidBodyValues = true;
        thisRigisbody2D.freezeRotation = true;
        originalValues.ApplyRigidBodyValues();
        rotationLerpIndex = 0;
        StartCoroutine(ropeScript.ShrinkRope());

        if(GetComponent<ReplaceInstantiationAsset>())
        {
            GetComponent<ReplaceInstantiationAsset>().ReplaceAsset();
        }
    }
}
