/*
 * Destroys its object on Awake once Menu.segmentNumber passes destroyAfterSegment, for example
 * segment 4 with a limit of 3.
 */
using UnityEngine;

public class AmbientAudioSetup : MonoBehaviour
{
	AudioVolumes myAudioVolumes;
	
	public int destroyAfterSegment;
	
	void Awake () 
	{
		myAudioVolumes = GetComponent <AudioVolumes>();
		
		if (Menu.segmentNumber > destroyAfterSegment)
		{
			Destroy (gameObject);
		}
	}
}
