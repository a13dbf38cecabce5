/*
 * Holds per-instance doom settings and applies them to a DoomMonster in ConfigureDoom. It copies
 * fields, sets the monster's animator parameters, and optionally looks up a trigger object, starts
 * segment music and changes the ambient volume. segmentMusicIndex serves both as the clip and
 * volume index for the music and as the ambient volume index.
 */
using System.Collections;
using myClasses;
using ShakeElements;
using UnityEngine;

public class DoomConfiguration : MonoBehaviour
{
	
	public int doomIndex;
	public bool walkAfterLanding;
	public int landingIndex;
	public bool screamSky;
	public int animationIndex;
	public bool knockoutHero;
	public float heroKnockoutReactionTime;
	
	public bool getTriggerObject;
	public string triggerObjectTag;
	
	public bool playSegmentMusic;
	public bool changeAmbientVolume;
	public int segmentMusicIndex;
	private AudioVolumes doomAmbientAudio;
	
	public bool passDoomAmbientAudio;
	
	public void ConfigureDoom(DoomMonster doomScript){
		doomScript.doomIndex = doomIndex;
		doomScript.knockoutHero = knockoutHero;
		doomScript.walkAfterLanding = walkAfterLanding;
		
		doomScript.heroKnockoutReactionTime = heroKnockoutReactionTime;
		doomScript.animator.SetInteger("doom_landing_index", landingIndex);
		doomScript.animator.SetBool("doom_scream_sky", screamSky);
		// The int animationIndex is passed as a float animator parameter.
		doomScript.animator.SetFloat("animation_index", animationIndex);
		
		if (getTriggerObject){
			doomScript.GetTriggerObject(triggerObjectTag);
		}
		
		if (playSegmentMusic){
			PlaySegmentMusic();
		}
		if (changeAmbientVolume){
			// The ambient audio object is found by tag on each call. The monster gets the same
			// reference only when passDoomAmbientAudio is set.
			doomAmbientAudio = GameObject.FindGameObjectWithTag("ambient_audio").GetComponent<AudioVolumes>();
			if (passDoomAmbientAudio){
				doomScript.doomAmbientAudio = doomAmbientAudio;
			}
			StartCoroutine(ChangeAmbientVolume());
		}
	}
	
	
	private IEnumerator ChangeAmbientVolume(){
		// The change waits one second of scaled time, so it stalls while Time.timeScale is 0.
		yield return new WaitForSeconds(1);
		doomAmbientAudio.ChangeVolume(segmentMusicIndex);
	}
	
	private void PlaySegmentMusic(){
		Audio thisAudioScript = GetComponent<Audio>();
		// Replaces and plays the clip on the first audio source, using this object's Audio clip
		// and volume lists.
		thisAudioScript.audioSources[0].ReplaceClipAndPlayAudio(thisAudioScript.audioClips[segmentMusicIndex], thisAudioScript.volumes[segmentMusicIndex], 
		                                                        true, 0.5f, true);
	}
	
}
