using UnityEngine;

    /// <summary>
    /// Pauses and resumes the game on menu transitions. Pausing needs returnedToMenu, which only
    /// OnExitPause sets, so the first pause can happen only after one resume has run.
    /// </summary>
    public class PauseGame : MonoBehaviour {

		private bool menuActivePrevious;
		private bool menuActive;

		float[] memorizedSpeeds;

        private World world;

		private bool returnedToMenu;

        void Awake() {
            GameObject worldObject = GameObject.FindGameObjectWithTag("world");
            if(worldObject) {
                worldObject.GetComponent<World>();
            }

            menuActivePrevious = false;
            menuActive = false;

			returnedToMenu = false;
        }

		void OnGUI() {
			// Keeping last call's state turns Menu.menuActive into edges, so pause and resume fire
			// once per transition rather than on every OnGUI call.
			menuActivePrevious = menuActive;
			menuActive = Menu.menuActive;

			if(menuActive && !menuActivePrevious && returnedToMenu && !Menu.loadingMainMenu) {
				OnEnterPause();

			} 

			// Also resumes while the main menu loads with time frozen, so the next scene does not
			// start at timeScale 0.
			if((!menuActive && menuActivePrevious) || (Menu.loadingMainMenu && Time.timeScale == 0.0f)) {
				OnExitPause();
			}
		}

		void OnEnterPause() {
			Time.timeScale = 0.0f;
			AudioListener.pause = true;
            
			/* If there in an HintSystem script active we need to pause its coroutine */
			if(HintSystem.Instance) {
				HintSystem.Instance.StartPause();
			}
		}

		void OnExitPause() {
			Time.timeScale = 1.0f;
			AudioListener.pause = false;

			/* If there in an HintSystem script active we need to resume its coroutine */
			if(HintSystem.Instance) {
				HintSystem.Instance.EndPause();
			}

			Screen.sleepTimeout = SleepTimeout.SystemSetting;

			returnedToMenu = true;
		}
    }
