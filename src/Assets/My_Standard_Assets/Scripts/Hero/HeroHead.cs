/*
 * Moves a body part lying in the level onto the hero's torso and then removes it. GetBody notifies
 * HeroController, records the part's start pose and the hero's position, and after
 * waitForTorsoLerp switches on the per-frame lerp in Update. Update eases the part toward the
 * torso's position and rotation and moves the hero by heroLerpIndex. Once heroLerpIndex passes
 * 0.01, the part is hidden and scheduled for destruction 2 s later, which also ends the lerp.
 */
using UnityEngine;

public class HeroHead : MonoBehaviour 
{
    public Transform hero;
    public HeroController heroController;
    private bool triggerActive;
    private Transform outsideBody;
    public Transform body;
    
    private Vector3 outsideBodyStartPosition;
    private Vector3 outsideBodyStartRotation;
    private float lerpIndex;
    private bool lerpToTorso;
    private float outsideBodyLerpIndex;
    private float waitForTorsoLerp;
    
    private Vector3 heroStartPosition;
    /// <summary>
    /// Public and never changed in this class, so outside code drives the hero's part of the move.
    /// </summary>
    public float heroLerpIndex;

    private bool outsideBodyIsVisible;
    
	void Start () 
    {
        triggerActive = true;
        body = heroController.heroTorso;
        lerpIndex = 0;
        outsideBodyLerpIndex = 7.0f;
        waitForTorsoLerp = 0.2f;
        
        lerpToTorso = false;
        
        outsideBodyIsVisible = true;
	}
    
    void Update ()
    {
        if (lerpToTorso)
        {
            // At a rate of 7 per second clamped to 1, the part reaches the torso in about 0.14 s;
            // at deltaTime 0.016 each frame adds 0.112.
            lerpIndex = Mathf.Clamp(lerpIndex + (Time.deltaTime * outsideBodyLerpIndex), 0,1);
            
            outsideBody.position = Vector3.Lerp(outsideBodyStartPosition,body.transform.position, lerpIndex);
            Vector3 torsoAngles = body.transform.eulerAngles;
            // LerpAngle takes the shorter way around, so a turn from 350° to 10° passes through
            // 0°.
            outsideBody.eulerAngles = new Vector3(Mathf.LerpAngle(outsideBodyStartRotation.x, torsoAngles.x, lerpIndex), Mathf.LerpAngle(outsideBodyStartRotation.y, torsoAngles.y, lerpIndex), Mathf.LerpAngle(outsideBodyStartRotation.z, torsoAngles.z, lerpIndex));
            
            Vector3 ebs = outsideBodyStartPosition; 
            // The target takes the part's start x and z but the hero's current y.
            ebs.y = hero.position.y;
            
            hero.position = Vector3.Lerp(heroStartPosition, ebs, heroLerpIndex);
            
            // The visibility flag makes sure hiding and scheduling the destruction happen only
            // once.
            if(heroLerpIndex > 0.01f && outsideBodyIsVisible)
            {
                HideOutsideBody();
                StartCoroutine(myClasses.Wait.CallMethod(2.0f, "DestroyOutSideBody", this.gameObject));
            }
        }
    }
    
    public void GetBody(Transform bodyE)
    {
        heroController.GetBody();
        
        outsideBody = bodyE;

        outsideBodyStartPosition = outsideBody.transform.position;
        outsideBodyStartRotation = outsideBody.transform.eulerAngles;
        
        StartCoroutine(myClasses.Wait.CallMethod(waitForTorsoLerp, "LerpToTorso", this.gameObject));
        
        heroStartPosition = hero.position;
    }

    private void LerpToTorso()
    {
        lerpToTorso = true;
    }
    
    private void HideOutsideBody()
    {
        outsideBody.GetComponent<SpriteRenderer>().enabled = false;
        outsideBody.GetComponent<Collider2D>().enabled = false;
        
        outsideBodyIsVisible = false;
    }
    
    private void DestroyOutSideBody()
    {
        lerpToTorso = false;
        
        Destroy(outsideBody.gameObject);
    }
}
