using System.Collections.Generic;
using UnityEngine;

// Prefabs the word effects instantiate by name ("Lie_Monster_WC", "HATE_BUILDUP", "letter__falling_s", ...):
// a scene object with this component registers its prefabs under their names when it wakes.
public class SpecialPrefabs : MonoBehaviour
{
	public static Dictionary<string, GameObject> staticSpecialPrefabs = new Dictionary<string, GameObject>();

	public GameObject[] prefabs;

	void Awake()
	{
		foreach (GameObject prefab in prefabs)
		{
			staticSpecialPrefabs[prefab.name] = prefab;
		}
	}
}
