/*
 * Flashes this sprite and every object tagged lightning_mask at random intervals, with thunder
 * each time. Each StartLightning coroutine waits, arms intensity and decay if strikes are active
 * and the hero is near, plays thunder, then schedules the next strike, so the chain never ends.
 * FixedUpdate then calls MakeLightning, which flickers alpha and lowers intensity until it is no
 * longer positive.
 */
using UnityEngine;
using System.Collections;

public class Lightning : MonoBehaviour {

	Transform thisTransform;
	SpriteRenderer spriterenderer;
	GameObject[] lightningMasks;

	public float lightningIntensity;

	public string lightMaskLayer;
	public int lightMaskSortingOrder;

	public float lightMaskIntensity;

	public Color color;
	float originalAlpha;

	float intensity;
	float decay;
	public Vector2 testLightningValues;

	public float distanceForLightning;
	public bool lightningActive;

	Audio audioScript;

	// Use this for initialization
	void Start () {
		thisTransform = transform;

		if (GetComponent<SpriteRenderer>())
		{
			spriterenderer = GetComponent<SpriteRenderer>();
		}

		originalAlpha = 0;

		audioScript = GetComponent<Audio>();

		// The first strike waits 1.5 s, longer than the 0.1 s given for the mask lookup;
		// MakeLightning walks lightningMasks, which stays unset until GetLigtMasks runs.
		RandomLightning(1.5f);



		StartCoroutine (myClasses.Wait.CallMethod (0.1f, "GetLigtMasks", gameObject));

		// Overrides any value set in the Inspector.
		distanceForLightning = 75;
		lightningActive = true;
	}

	void FixedUpdate(){
		if (intensity > 0)
		{
			MakeLightning();
		}
	}

	void ChangeLightningMaskLayer(Renderer lightMaskRenderer){
		lightMaskRenderer.sortingLayerName = lightMaskLayer;
		lightMaskRenderer.sortingOrder = lightMaskSortingOrder;
	}

	void GetLigtMasks(){
		lightningMasks = GameObject.FindGameObjectsWithTag ("lightning_mask");
		// Shares the found masks through the static World.lightningMasks.
		World.lightningMasks = lightningMasks;

		foreach (GameObject lightningMask in lightningMasks) {
			SpriteRenderer lightningMaskSpriteRenderer = lightningMask.GetComponent<SpriteRenderer> ();

			lightningMaskSpriteRenderer.material.color = color;
			// White, opaque sprite colour leaves the material colour as the only tint.
			lightningMaskSpriteRenderer.color = new Color (1, 1, 1, 1);

			ChangeLightningMaskLayer(lightningMaskSpriteRenderer.GetComponent<Renderer>());
		}
	}

	void MakeLightning()
	{
		// Alpha is a random share of intensity, from 0 to intensity, so each fixed step flickers.
		color.a = originalAlpha + (Mathf.Abs(Random.insideUnitSphere.x) * intensity);

		if (spriterenderer)
		{
			spriterenderer.material.color = color;
		}

		foreach (GameObject lightningMask in lightningMasks) {
			SpriteRenderer lightningMaskSpriteRenderer = lightningMask.GetComponent<SpriteRenderer> ();

			Color thisMaskColor = lightningMaskSpriteRenderer.material.color;
			thisMaskColor.a = color.a * lightMaskIntensity;

			lightningMaskSpriteRenderer.material.color = thisMaskColor;
		}

		// Example: intensity 1 and decay 0.08 give 13 fixed steps, the last leaving -0.04, which
		// stops FixedUpdate calling this.
		intensity -= decay;
	}

	void PlayThunderAudio(){
		int thunderSoundID = Random.Range (0, 3);

		float[] pitchValues = new float[]{ 0.9f, 0.95f, 1, 1.05f };

		if (audioScript != null) {
			myClasses.Sound.ReplaceClipAndPlayAudio (audioScript.audioSources [0], audioScript.audioClips [thunderSoundID], audioScript.volumes [thunderSoundID], false, 0.5f, true);

			float thisPitch = pitchValues [Random.Range (0, 4)];
			// A repeated pitch is bumped by 0.05, e.g. 1.05 twice becomes 1.10, so back-to-back
			// thunders differ.
			if (thisPitch == audioScript.audioSources [0].pitch) {
				thisPitch += 0.05f;
			}

			audioScript.audioSources [0].pitch = thisPitch;
			audioScript.audioSources [0].Play ();
		}
	}

	public IEnumerator StartLightning(float waitTime, float thisIntensity, float thisDecay)
	{
		yield return new WaitForSeconds(waitTime);

		// With no hero the distance equals distanceForLightning, which fails this strict test, so
		// nothing flashes.
		if (lightningActive && DistanceToHero () < distanceForLightning) {
			originalAlpha = 0;
			intensity = thisIntensity;
			decay = thisDecay;
		}

		PlayThunderAudio ();

		// Int overload: the next strike waits 10 to 19 whole seconds, whether or not this one
		// flashed.
		RandomLightning (Random.Range (10, 20));
	}

	void RandomLightning(float waitTime)
	{
		StartCoroutine(StartLightning(waitTime, lightningIntensity, Random.Range(0.06f, 0.10f)));
	}

	void DebugLightning()
	{
		if(Input.GetKeyDown(KeyCode.L))
		{
			StartCoroutine(StartLightning(0, testLightningValues.x, testLightningValues.y));
		}
	}

	float DistanceToHero(){
		float distance = distanceForLightning;

		if (World.hero) {
			distance = Vector3.Distance (thisTransform.position, World.hero.transform.position);
		}

		return distance;
	}

}
