/*
 * Each frame this reads menu input and may start one coroutine that fades a black overlay sprite
 * in over two seconds and then returns to the main menu. Any of the four keys starts the fade once
 * AllowAbort has run, and the activation key alone starts it even before that. mFadingOut is set
 * at the start of the fade, so later presses cannot start a second one.
 */
using UnityEngine;
using System.Collections;

public class HoperEvents : MonoBehaviour {

	private bool mAbortAllowed = false;
	private bool mFadingOut = false;

	public GameObject mBlackOverlay;

	public void Update() {
		if (MyInput.MenuActionKeyDown() || MyInput.MenuActivationKeyDown () || MyInput.MenuBackKeyDown () || Input.GetKeyDown(KeyCode.Space)) {
			if (mAbortAllowed && ! mFadingOut) {
				StartCoroutine(StartFadingBlack());
			}
		}

		if (MyInput.MenuActivationKeyDown () && ! mAbortAllowed && ! mFadingOut) {
			StartCoroutine ( StartFadingBlack () );
		}
	}

	IEnumerator StartFadingBlack() {
		mFadingOut = true;
		float passedTime = 0;
		float fadeTime   = 2f;
		SpriteRenderer renderer = mBlackOverlay.GetComponent<SpriteRenderer> ();
		while(passedTime < fadeTime) {
			// Alpha rises linearly with elapsed time: after 1 second of a 2 second fade it is 0.5.
			// The loop exits before passedTime reaches 2, so the last alpha written stays just
			// under 1 before the menu loads.
			float alpha = (1f / fadeTime) * passedTime;
			Color newColor = renderer.color;
			newColor.a = alpha;
			renderer.color = newColor;
			yield return new WaitForEndOfFrame();
			passedTime += Time.deltaTime;
		}
		LoadMainMenu ();
	}

	public void AllowAbort() {
		TypomanAchievement.UnlockEpilog ();
		mAbortAllowed = true;
	}

	public void DisableScreenDimming() {
	}

	private void LoadMainMenu() {

		Menu menu = Menu.Instance;
		menu.ResetCurrentChapterAfterGameEnded();
		menu.LoadMainMenu();
		Menu.menuActive = true;
	}
}
