using UnityEngine;
using System.Collections;

// A timed, repeating event of the Fenrir fight: while it recurs, OnTriggerEvent runs again
// minInterval to maxInterval seconds after each TriggerNextRecurringEvent.
public abstract class RecurringEvent : MonoBehaviour {

	public float minInterval = 5f;
	public float maxInterval = 10f;

	// the fight phases in which this event recurs
	public int[] phases;

	private bool recurring;
	private Coroutine nextEvent;

	public abstract void OnTriggerEvent();

	public bool RecursInPhase(int phase) {
		return phases != null && System.Array.IndexOf(phases, phase) != -1;
	}

	public void StartRecurringEvent() {
		recurring = true;
		TriggerNextRecurringEvent();
	}

	public void StopRecurringEvent() {
		recurring = false;
		if (nextEvent != null) {
			StopCoroutine(nextEvent);
			nextEvent = null;
		}
	}

	public void TriggerNextRecurringEvent() {
		if (!recurring) {
			return;
		}
		if (nextEvent != null) {
			StopCoroutine(nextEvent);
		}
		nextEvent = StartCoroutine(NextEvent(Random.Range(minInterval, maxInterval)));
	}

	private IEnumerator NextEvent(float seconds) {
		yield return new WaitForSeconds(seconds);
		nextEvent = null;
		OnTriggerEvent();
	}
}
