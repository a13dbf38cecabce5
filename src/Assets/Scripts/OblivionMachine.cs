/*
 * Jitters the bodyWork transform every frame while the menu is closed and, after an animation
 * event, moves letterDump by the opposite offset. Start registers headDummy as World.hero,
 * allocates gravity storage for each letter and sets the shake parameters. AiryLetters switches
 * the letters under letterDump between a lighter floating setup and their stored physics.
 */
using UnityEngine;
using MyObjectManager;

public class OblivionMachine : MonoBehaviour {
    
    public Transform letterDump;
    
    float[] lettersDumpOgGravity;
    
    public GameObject headDummy;
    
    private World worldScript;
    
    public Transform bodyWork;
    
    Vector3 bodyWorkOriginalPosition;
    
    public float shiverSpeed;
    public float shiverAmount;
    
    public Transform rigidBodyRuler;
    
    bool mStopLetterShiver;
    
    void Start()
    {
        // Needs an object tagged "world" with a World component in the scene; otherwise this line
        // throws.
        worldScript = GameObject.FindGameObjectWithTag("world").GetComponent<World>();

        World.hero = headDummy;
        
        // Sized to the child count at Start; AiryLetters indexes it by child position.
        lettersDumpOgGravity = new float[letterDump.childCount];
        
        bodyWorkOriginalPosition = bodyWork.position;
        
        // These values replace whatever was set in the inspector.
        shiverSpeed = 30;
        shiverAmount = 0.002f;
    }
    
    void Update()
    {
        if(!Menu.menuActive)
            Shiver();
    }
    
    public void StopLitterShiverAnimationEvent()
    {
        mStopLetterShiver = true;
    }
    
    void EnableLetterFriction( Transform letter, bool condition)
    {
        Collider2D[] colliders;
        
        colliders = letter.GetComponents<Collider2D>();
        
        // Each letter needs at least two Collider2D components; exactly one of the first two is
        // enabled at a time.
        colliders[0].enabled = !condition;
        colliders[1].enabled = condition;
    }
    
    
    /// <summary>
    /// A call with true must come before one with false, because gravity is stored only on the true
    /// pass and the array starts at zero.
    /// </summary>
    void AiryLetters(bool condition)
    {
        for( int i = 0; i < letterDump.childCount; i++)
        {
            Rigidbody2D rigid;
            
            rigid = letterDump.GetChild(i).GetComponent<Rigidbody2D>();

            if( condition )
            {
                lettersDumpOgGravity[i] = rigid.gravityScale;
                rigid.gravityScale = 1;
                EnableLetterFriction( letterDump.GetChild(i), true);
            }
            else
            {
                rigid.gravityScale = lettersDumpOgGravity[i];
                rigid.drag = 1;
                rigid.AddForce( new Vector2(-100f,0.0f));
                EnableLetterFriction( letterDump.GetChild(i), false);
            }
        }
    }
    
    void Shiver()
    {
        
        float xShift, yShift;
        
        // Offsets are added to the current position each frame rather than to a stored origin.
        // With speed 30 and amount 0.002 at 60 fps, x moves at most about 0.002 × 300 / 60 = 0.01
        // units per frame and y about 0.006 × 200 / 60 = 0.02 units. The 1.5 radian phase offsets
        // y from x.
        xShift = Mathf.Sin(Time.time * shiverSpeed) * Random.Range( shiverAmount/2, shiverAmount ) * Time.deltaTime * 300 ;
        yShift = Mathf.Sin(Time.time * shiverSpeed + 1.5f) * Random.Range( shiverAmount, shiverAmount * 3 ) * Time.deltaTime * 200;
        
        
        Vector3 shift = bodyWork.position;
        
        shift.x += xShift;
        shift.y += yShift;
        
        bodyWork.position = shift;
        
        if( mStopLetterShiver)
        {
            shift = letterDump.position;
            
            shift.x -= xShift;
            shift.y -= yShift;
            
            letterDump.position = shift;
        }
        
    }
}
