/*
 * Forwards end-of-game steps to the Menu singleton: restart menu, main menu, or loading a chapter
 * through an empty scene, plus clearing the camera fear effect.
 */
using UnityEngine;
using myClasses;
using UnityEngine.SceneManagement;

public class FenrirAnimationEvents : MonoBehaviour {
	
	private void GoToMenu(float fadeSpeed) {
		Menu.GoToRestartMenu (fadeSpeed);

	}
	
	private void LoadChapter_ChapternNumber(int chapterNumber){
		Menu.startSegment = 0;
		Menu.segmentNumber = 0;	

		// Stores the chapter zero-based, so passing 3 sets Menu.chapterNumber to 2.
		Menu.chapterNumber = chapterNumber - 1;
		
		var menu = Menu.Instance;
		menu.LoadEmptyScene();
	}
	
	private void GoToMainMenu() {
		var menu = Menu.Instance;
		menu.LoadMainMenu ();
		Menu.menuActive = true;
	}
	
	private void CheckDemo() {
		var menu = Menu.Instance;

		// Demo menus reset chapter progress and return to the main menu; otherwise chapter 3 is
		// loaded.
		if (menu.isDemoMenu) {
			menu.ResetCurrentChapterAfterGameEnded();
			GoToMainMenu();
		} else {
			LoadChapter_ChapternNumber(3);
		}
	}

	private void DisableFearEffect()
	{
		if (MainCamera.FearEffectActive()) {
			FindObjectOfType<MainCamera>().ResetStingEffect();		
		}
	}
}
