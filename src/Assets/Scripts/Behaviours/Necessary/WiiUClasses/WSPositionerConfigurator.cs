using UnityEngine;

/// <summary>
/// W.S positioner configurator
/// 
/// Class that configures the W.S. positioner
/// 
/// </summary>
public class WSPositionerConfigurator : MonoBehaviour {

    public enum PositioningDirections
    {
        LEFT,
        RIGHT,
    }

    public Transform thisTransform;
    public PositioningDirections positioningDirection;
    public bool useBoundingBox;
    Collider2D boundingBox;
    void Start()
    {
        thisTransform = transform;
        boundingBox = GetComponent<Collider2D>();
    }

    /// <summary>
    /// Returns a boolean indicating if the hero is inside the
    /// WSpositioner bounding box.
    /// </summary>
    /// <returns></returns>
    public bool HeroIsInBoundingBox()
    {
        return boundingBox.bounds.Contains(World.myHeroController.thisTransform.position);
    }
}
