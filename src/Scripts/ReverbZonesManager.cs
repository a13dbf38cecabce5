/*
 * Activates the reverb zone at the given index and deactivates all others. An out-of-range index
 * turns every zone off.
 */
using UnityEngine;

public class ReverbZonesManager : MonoBehaviour 
{
	public GameObject[] reverbZones;
	
	public void ActivateReverZone(int index)
	{
		for(int i = 0; i < reverbZones.Length; i++)
		{
			if(i == index)
				reverbZones[i].SetActive(true);
			else
				reverbZones[i].SetActive(false);
		}
	}
}
