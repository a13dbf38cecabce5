/*
 * Optionally forces preset physics values onto the object's Rigidbody2D, then records its current
 * values in public fields.
 */
using UnityEngine;

public class OriginalValues : MonoBehaviour {

    public float letterMass;
    public bool letterActivated;
    public float letterLinearDrag;
    public float letterGravityScale;
    public float letterAngularDrag;
    public bool fixedAngle;

    public bool aplyRigidBodyValues;
    
    // Use this for initialization
    void Start () {
        ApplyRigidBodyValues();
    }

    /// <summary>
    /// Needs a Rigidbody2D on the same object. The fields are recorded after the optional
    /// overrides, so they hold the preset values when aplyRigidBodyValues is set. Each call also
    /// resets letterActivated to false.
    /// </summary>
    public void ApplyRigidBodyValues()
    {

        Rigidbody2D rigidBody;
        
        rigidBody = GetComponent<Rigidbody2D>();
        
        if( aplyRigidBodyValues)
        {
            rigidBody.mass = 2;
            rigidBody.drag = 1.5f;
            rigidBody.gravityScale = 4;
            rigidBody.angularDrag = 0.05f;

        }

        letterMass = rigidBody.mass;
        letterLinearDrag = rigidBody.drag;
        letterGravityScale = rigidBody.gravityScale;
        letterAngularDrag = rigidBody.angularDrag;
        fixedAngle = rigidBody.fixedAngle;

        letterActivated = false;
    }
}
