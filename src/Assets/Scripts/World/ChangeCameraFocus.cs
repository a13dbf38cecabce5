using UnityEngine;

/// <summary>
/// A trigger that turns the camera to a focus point when the hero enters it; World re-arms it after a death.
/// </summary>
public class ChangeCameraFocus : MonoBehaviour
{
	public Transform focus;
	bool triggered;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (!triggered && other.CompareTag("Player"))
		{
			triggered = true;
			CameraFollow.hero = focus;
		}
	}

	public void ResetTrigger()
	{
		triggered = false;
	}
}
