using UnityEngine;

// Sits in the main-menu scene: when the persistent Menu comes back from a level (LoadMainMenu),
// the scene is loaded once it starts, so the menu shows its points again.
public class MainMenuSceneManager : MonoBehaviour
{
	void Start()
	{
		// This is only set between LoadMainMenu and the main-menu scene starting.
		if(Menu.loadingMainMenu)
		{
			Menu.Instance.NotifyThatLoadingSceneIsDone();
		}
	}
}
