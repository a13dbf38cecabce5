/*
 * Keeps static handles to the display camera and its child objects, so Display can switch them
 * through static calls. Start fills them from fixed child positions (children 5 and 7, plus the
 * timer's own children), so the hierarchy must match those indices. Start must also run before
 * EnableCamera or SetUITimer.
 */
using UnityEngine;

public class DisplayCamera : MonoBehaviour
{
	public static Camera displayCamera;
	public static Transform displayCameraTransform;
	private static SpriteRenderer[] backGroundSprites;
	private static GameObject buttonInstructions;
    private static int[] textYPositions;
	
	private static GameObject[] timerObjects;
	private static Animator timerAnimator;

	public static bool forceGamePadCamera;
	// Use this for initialization
	private void Start()
	{
		displayCamera = GetComponent<Camera>();
		displayCameraTransform = transform;
		// Filled in hierarchy order, and EnableCamera indexes it by display type.
		backGroundSprites = displayCameraTransform.GetComponentsInChildren<SpriteRenderer>();
		buttonInstructions = displayCameraTransform.GetChild(5).gameObject;

		Transform timerTransform = displayCameraTransform.GetChild(7);

		timerAnimator = timerTransform.GetComponentInChildren<Animator>();

		timerObjects = new GameObject[3];
		timerObjects[0] = timerTransform.GetChild(0).gameObject;
		timerObjects[1] = timerTransform.GetChild(1).GetChild(0).gameObject;
		timerObjects[2] = timerTransform.GetChild(1).GetChild(1).gameObject;

        forceGamePadCamera = false;

        textYPositions = new int[2];
	}

	private static void EnableUITimer(bool condition)
	{
		for (int i = 0; i < timerObjects.Length; i++)
		{
			timerObjects[i].SetActive(condition);
		}
	}

	/// <summary>
	/// Shows or hides the camera, the background sprite chosen by displayTypeIndex and the button
	/// instructions. The timer objects change only when usingTimer is set.
	/// </summary>
	public static void EnableCamera(bool condition, int displayTypeIndex, bool usingTimer)
	{
		displayCamera.enabled = condition;
		backGroundSprites[displayTypeIndex].enabled = condition;
		buttonInstructions.SetActive(condition);
        if (usingTimer){ EnableUITimer(condition); }
	}

	public static void SetUITimer(string animatorState)
	{
		timerAnimator.SetTrigger(animatorState);
	}

	private void ConfigureDisplayOverlay(int displayindex)
	{
	}
}
