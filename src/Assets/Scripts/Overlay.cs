/*
 * Keeps a sprite overlay on a camera, pulses its size with sine and cosine waves and fades its
 * colour toward a target. Start finds the camera among the parent's children and seeds the wave
 * speeds, which are static and shared by every overlay. Each Update eases the local position to
 * zero or snaps to the camera, then steps the colour and rescales.
 */
using UnityEngine;

public class Overlay : MonoBehaviour {

    public Camera myCamera;

    private Transform cameraTransform;
    private Transform thisTransform;

    private static float horizontalSpeed;
    private static float verticalSpeed;

    private static Vector2 speedRange;

    public bool lerpToCero;
    public float lerpIndex;
    private Vector2 lerpStartPosition;

    public SpriteRenderer effectSpriteRenderer;
    public Color overlayColor;

    public Color[] predefinedColors;

    public float colorLerpSpeed;

    public static int cinematicColorChangeSpeed;
    public bool outsideScriptIsChangingColor;

    
	// Use this for initialization
	void Start () {
        thisTransform = transform;
        
        myCamera = thisTransform.parent.GetComponentInChildren<Camera>();

        // Until some Start runs, speedRange is (0,0), so RandomizePOSpeeds would set both speeds
        // to 0.
        speedRange = new Vector2(0.3f, 0.5f);
        horizontalSpeed = Random.Range( speedRange.x, speedRange.y);
        verticalSpeed = Random.Range( speedRange.x, speedRange.y);

        lerpToCero = false;
        lerpIndex = 0;
        lerpStartPosition = Vector2.zero;

        cinematicColorChangeSpeed = 2;
        outsideScriptIsChangingColor = false;
	}
	
	// Update is called once per frame
	void Update () {
        if( lerpToCero)
            LerpToVectorZero();
        else
            FixToCameraPosition();

        if( effectSpriteRenderer.color != overlayColor && !outsideScriptIsChangingColor)
            ChangeOverlayColor();

        ScaleOverlay();
	}

    private void ScaleOverlay()
    {
        float orthSize;

        float sinAmp = 3;
        float cosAmp = 2;

        float sinRange = Mathf.Sin(Time.time * horizontalSpeed) + sinAmp;
        float cosRange = Mathf.Cos(Time.time * verticalSpeed) * 1.5f + cosAmp;
        
        orthSize = myCamera.orthographicSize;
        // With orthographic size 5, x scale swings between 0.7 and 0.9 and y between 0.55 and
        // 0.85.
        Vector2 scale = new Vector2(orthSize + sinRange, orthSize + cosRange) / 10;
        
        thisTransform.localScale = new Vector3(scale.x, scale.y, 1);
    }

    public static void RandomizePOSpeeds()
    {
        horizontalSpeed = Random.Range( speedRange.x, speedRange.y);
        verticalSpeed = Random.Range( speedRange.x, speedRange.y);

        // Speeds closer than 0.04 are split by moving vertical to the far end of the range; with
        // midpoint 0.4, a vertical of 0.44 becomes 0.3.
        if( Mathf.Abs(horizontalSpeed - verticalSpeed) < 0.04f)
        {
            if(verticalSpeed >= speedRange.y - (speedRange.y - speedRange.x) / 2)
            {
                verticalSpeed = speedRange.x;
            }else
            {
                 verticalSpeed = speedRange.y;
            }
        }
    }

    void LerpToVectorZero()
    {
        // The start is captured only while lerpIndex is 0, so it must be 0 again before lerpToCero
        // is next set.
        if(lerpIndex == 0)
            lerpStartPosition = new Vector2( thisTransform.localPosition.x, thisTransform.localPosition.y);

        // Rising by deltaTime times 10, the move ends in about a tenth of a second.
        lerpIndex = Mathf.Clamp( lerpIndex + Time.deltaTime * 10, 0, 1);
        
        Vector2 currentPosition = new Vector2(thisTransform.localPosition.x, thisTransform.localPosition.y);
        currentPosition = Vector2.Lerp( lerpStartPosition, Vector2.zero, lerpIndex);

        thisTransform.localPosition = new Vector3( currentPosition.x, currentPosition.y, thisTransform.localPosition.z);

        if( lerpIndex == 1)
            lerpToCero = false;
    }

    void ChangeOverlayColor()
    {
        // Moves a fraction of the remaining gap each frame, so the colour slows as it nears the
        // target.
        effectSpriteRenderer.color = Color.Lerp( effectSpriteRenderer.color, overlayColor, Time.deltaTime * colorLerpSpeed);
    }
    
    void GetCameratransform()
    {
        if( cameraTransform != myCamera.transform)
            cameraTransform = myCamera.transform;
    }

    void FixToCameraPosition()
    {
        GetCameratransform();
        
        // The Vector2 cast drops the camera's z, so the overlay is placed at z 0.
        thisTransform.position = (Vector2) cameraTransform.position;
    }
}
