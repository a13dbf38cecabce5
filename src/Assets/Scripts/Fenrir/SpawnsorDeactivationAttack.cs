using UnityEngine;

// When the player takes too long to craft a word, Fenrir strikes the open spawnsor.
public class SpawnsorDeactivationAttack : RecurringEvent {

	public FenrirFight fenrirFight;

	public override void OnTriggerEvent() {
		if (fenrirFight.spawnsor.IsActivated) {
			fenrirFight.fenrirSmashOrUndergroundAttack.ExecuteSpawnsorDeactivationAttack();
		}
		TriggerNextRecurringEvent();
	}
}
