/*
 * Holds one flag, set true in Start, that other code can set and query.
 */
using UnityEngine;

public class InkularityCheck : MonoBehaviour {

	private bool inkularityPossible;

	// Use this for initialization
	void Start () {
	
		SetInkularityPossible(true);

	}

	public void SetInkularityPossible(bool condition){

		inkularityPossible = condition;
	
	}

	public bool InkularityIsPossible(){ 

		return inkularityPossible;

	}

}
