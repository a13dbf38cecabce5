using UnityEngine;

// The letterbox ("cinematic blacks") drawn by its own camera over the game during cinematics.
// The blacks fade in and out on game time; while the game is paused, UpdateAnimator steps them.
public class CinematicOverlayCamera : MonoBehaviour
{
	public float fadeSpeed = 2f;
	public float blacks;

	private static CinematicOverlayCamera instance;
	private Camera overlayCamera;
	private Animator animator;
	private float targetBlacks;

	void Awake()
	{
		instance = this;
		overlayCamera = GetComponent<Camera>();
		animator = GetComponentInChildren<Animator>();
		overlayCamera.enabled = false;
	}

	public static CinematicOverlayCamera GetInstance()
	{
		return instance;
	}

	public void EnableCamera()
	{
		overlayCamera.enabled = true;
		targetBlacks = 1f;
	}

	public void EnableCameraAtOnce()
	{
		EnableCamera();
		SetBlacks(1f);
	}

	public void DisableCamera()
	{
		targetBlacks = 0f;
	}

	public void UpdateAnimator(float deltaTime)
	{
		MoveBlacks(deltaTime);
		animator.Update(deltaTime);
	}

	void Update()
	{
		MoveBlacks(Time.deltaTime);
	}

	void MoveBlacks(float deltaTime)
	{
		if (blacks != targetBlacks)
		{
			SetBlacks(Mathf.Clamp(targetBlacks, blacks - deltaTime * fadeSpeed, blacks + deltaTime * fadeSpeed));
		}
		if (blacks == 0f && targetBlacks == 0f && overlayCamera.enabled)
		{
			overlayCamera.enabled = false;
		}
	}

	void SetBlacks(float value)
	{
		blacks = value;
		animator.SetFloat("blacks", value);
	}
}
