using UnityEngine;

/// <summary>
/// The hate monster (tagged "monster"). WordCraft tells it while a lie is being built next to it.
/// </summary>
public class HateMonster : MonoBehaviour
{
	/// <summary>
	/// Only holds the flag. Nothing in this class reads or writes it.
	/// </summary>
	public bool buildingLie;

	public void BuildingLieEvent(GameObject newLieMonster)
	{
	}
}
