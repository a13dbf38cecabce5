using UnityEngine;

/// <summary>
/// Flies to a target and follows it (the wasp swarm of the easter eggs): first linearly at linearLerpSpeed
/// (lerp fraction per second), then, once there or without linear lerp, smoothly at dynamicLerpSpeed.
/// </summary>
public class FollowTransform : MonoBehaviour
{
	Transform target;
	float dynamicLerpSpeed;
	bool linearLerp;
	float linearLerpSpeed;
	bool stopLinearWhenTargetReached;
	float linearLerpIndex;
	Vector3 startPosition;

	public void SetTheTransform(Transform newTarget, float newDynamicLerpSpeed, bool newLinearLerp, float newLinearLerpSpeed, bool newStopLinearWhenTargetReached)
	{
		target = newTarget;
		dynamicLerpSpeed = newDynamicLerpSpeed;
		linearLerp = newLinearLerp;
		linearLerpSpeed = newLinearLerpSpeed;
		stopLinearWhenTargetReached = newStopLinearWhenTargetReached;
		linearLerpIndex = 0;
		startPosition = transform.position;
	}

	void Update()
	{
		if (target)
		{
			if (linearLerp)
			{
				linearLerpIndex = Mathf.Clamp(linearLerpIndex + Time.deltaTime * linearLerpSpeed, 0, 1);
				transform.position = Vector3.Lerp(startPosition, target.position, linearLerpIndex);
				if (linearLerpIndex == 1 && stopLinearWhenTargetReached)
				{
					linearLerp = false;
				}
			}
			else
			{
				transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * dynamicLerpSpeed);
			}
		}
	}
}
