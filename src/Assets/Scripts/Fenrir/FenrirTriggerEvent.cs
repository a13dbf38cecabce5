using UnityEngine;

// Recurring Fenrir attack played by the Fenrir Animator (agro attack, platform lightning):
// the clip's animation events do the rest.
public class FenrirTriggerEvent : RecurringEvent {

	public FenrirFight fenrirFight;
	public string fenrirTrigger;

	public override void OnTriggerEvent() {
		fenrirFight.SetFenrirTrigger(fenrirTrigger);
		TriggerNextRecurringEvent();
	}
}
