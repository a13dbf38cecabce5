/*
 * Stores two inspector values per instance: a reset-on-death flag and an integer index.
 */
using UnityEngine;

public class InstantiationValuesManager : MonoBehaviour {

	public bool resetOnDeath;
	public int instantiationIndex;

	public InstantiationValuesManager(){}
}
