/*
 * Holds a single public integer, grippSide, with no behaviour of its own.
 */
using UnityEngine;

public class LadderSetup : MonoBehaviour {

	public int grippSide;

}
