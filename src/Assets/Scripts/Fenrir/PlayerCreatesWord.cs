using UnityEngine;

// Opens the hero's spawnsor so the player can craft a word against Fenrir.
public class PlayerCreatesWord : RecurringEvent {

	public FenrirFight fenrirFight;

	private bool firstActivationDone;

	public override void OnTriggerEvent() {
		if (!firstActivationDone) {
			firstActivationDone = true;
			fenrirFight.spawnsor.FirstBossFightActivation();
		} else {
			fenrirFight.spawnsor.ActivateSpawnsor(true, true);
		}
		TriggerNextRecurringEvent();
	}
}
