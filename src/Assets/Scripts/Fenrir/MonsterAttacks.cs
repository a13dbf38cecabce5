/*
 * Each firing instantiates a random monster prefab, adds it to World's
 * destroyOnDeathAdditionalGameObjects list, places it on a random teleporter, then schedules the
 * next firing.
 */
using UnityEngine;

// Fenrir sends monsters through the arena's teleporters.
public class MonsterAttacks : RecurringEvent {

	public GameObject[] monsterPrefabs;
	public TeleporterFenrir[] teleporters;

	public override void OnTriggerEvent() {
		TriggerMonsterCreation();
		// Reschedules only while recurring, so after StopRecurringEvent the chain ends here.
		TriggerNextRecurringEvent();
	}

	public void TriggerMonsterCreation() {
		// The int overload excludes the upper bound: with 3 prefabs the index is 0, 1 or 2.
		GameObject monsterPrefab = monsterPrefabs[Random.Range(0, monsterPrefabs.Length)];
		TeleporterFenrir teleporter = teleporters[Random.Range(0, teleporters.Length)];

		GameObject monster = Instantiate(monsterPrefab);
		World.destroyOnDeathAdditionalGameObjects.Add(monster);
		teleporter.Teleport(monster);
	}
}
