/*
 * Moves this object from its start toward the hero's current position, driving the lerp fraction
 * by a speed that grows each frame.
 */
using UnityEngine;

public class RipTombStone : MonoBehaviour
{
	private Transform thisTransform;
	private Vector3 startPosition;
	private float lerpIndex;
	public float speed;
	public float acceleration;

    private void Start()
	{
		thisTransform = transform;
		startPosition = thisTransform.position;
		lerpIndex = 0.0f;
	}

    private void Update()
	{
        if (lerpIndex != 1.0f)
		{
			speed += acceleration * Time.deltaTime;
			// With speed 0.5, acceleration 1 and a 0.1 s frame, speed becomes 0.6 and lerpIndex
			// rises by 0.06. The clamp lets the index reach exactly 1, and then movement stops.
			lerpIndex = Mathf.Clamp(lerpIndex + speed * Time.deltaTime, 0.0f, 1.0f);
			thisTransform.position = Vector3.Lerp(startPosition, World.myHeroController.thisTransform.position, lerpIndex);
		}
	}
}
