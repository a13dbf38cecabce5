/*
 * Runs the main camera's screen effects: random shake, a blur fade, a sting effect that blends
 * fisheye, bloom, motion blur and vortex while orbiting the camera's parent around its
 * grandparent, and a past effect toggling noise and colour correction. Public methods mostly set
 * state such as shakeIntensity, blurDirection or stingEffect; Update applies it each frame,
 * skipping shake while the sting rotation is active, then stepping blur and DoStingEffect. Shake
 * state and the cached transform are static, so ShakeCamera works without an instance but only
 * after Awake, and the last camera to wake owns them. The transform needs a parent and
 * grandparent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

public class MainCamera : MonoBehaviour {

	// Variables
		AudioListener audioListener;

		//Camera shaking
		static Transform thisTransform;

		static Vector3 originPosition;
		static Quaternion originRotation;
		public static float shakeDecay;
		public static float shakeIntensity;

		/// <summary>
		/// False while a shake has moved the camera; ResetCameraPosition sets it back after one
		/// snap.
		/// </summary>
		static bool cameraPositionsReseted;

		// view blur
		MyBlur blurScript;

		public static bool blurMainCamera; // accounts externaly if blur is active
		public float blurSpeed;
		public float targetBlurSize;
		float blurIndex;
		/// <summary>
		/// 1 fades blur in, -1 fades it out.
		/// </summary>
		static int blurDirection;

		// mistakeEffects
		Fisheye_C myFishEye;
		FastBloom_C myFastBloom;
		MotionBlur myMotionBlur;
		VortexEffect myVortexEffect;
		float stingEffectIndex;
		/// <summary>
		/// 1 fades the sting effect in, -1 fades it out; DoStingEffect reads it every frame.
		/// </summary>
		public int stingEffect;
		public Vector2 deformationStrength;
		public float effectFadeInSpeed;
		public float effectFadeOutSpeed;
		public float rotationAcceleration;
		public float motionBlurStrength;
		public float vortexStrength;
		public float cameraRotationSpeed;
		public float cameraHorizontalOffset;
		float cameraVerticalOffset;
		int rotationDirection;
		public List<LetterBehaviour> letterBehaviours;

		public static bool stingEffectRotationActive;

		bool firstUpdateDone;

	NoiseEffect myNoiseEffect;






	// Use this for initialization

	void Awake () {
		System.DateTime timeAtStart = System.DateTime.Now;

		thisTransform = transform;

		ResetFearEffectRotation ();

		if (audioListener == null) {
			audioListener = GetComponent<AudioListener> ();
		}

		cameraPositionsReseted = true;

		// blur setup
		blurScript = GetComponent<MyBlur> ();
		blurMainCamera = false;
		// These assignments replace any Inspector values for blur and sting tuning.
		blurSpeed = 10;
		targetBlurSize = 2;
		blurIndex = 0;
		blurDirection = -1;

		// fear effect setup
		GetStingEffectScripts ();
		stingEffect = -1;
		stingEffectIndex = 0;
		deformationStrength = new Vector2 (0.7f, 0.4f);
		effectFadeInSpeed = 1;
		effectFadeOutSpeed = 0.5f;
		rotationAcceleration = 0.25f; 
		motionBlurStrength = 0.72f;
		vortexStrength = 30;
		cameraRotationSpeed = 50;
		cameraHorizontalOffset = 2;
		rotationDirection = 1;
		cameraVerticalOffset = 0;

		shakeIntensity = 0;
		stingEffectRotationActive = false;


		myNoiseEffect = GetComponent<NoiseEffect> ();

	}

	public void AudioListenerActive(bool condition){
		if (audioListener == null)
		{
			// Fetched here too in case this runs before Awake caches the listener.
			audioListener = GetComponent<AudioListener>();
		}

		audioListener.enabled = condition;
	}

	// Update is called once per frame
	void Update () {

		if (!firstUpdateDone) {
			System.TimeSpan timePassedSinceLoad = System.DateTime.Now - Menu.timeAtStart;

			firstUpdateDone = true;
		}

		// camera rotation and shake

		if (!stingEffectRotationActive) {
			// Sting rotation owns the transform, so shake and its reset wait until EndStingEffect
			// or ResetStingEffect clears the flag.
			if (shakeIntensity > 0) {
				Shake ();
			} else {
				ResetCameraPosition ();
			}
		}

		// control blur
		if (blurMainCamera) {
			BlurMainCamera ();
		}

		DoStingEffect (stingEffect);
	}

	static void Shake(){
		// Offset reaches up to 20 × intensity units; each quaternion component moves by up to ±0.2
		// × intensity.
		thisTransform.localPosition = originPosition + Random.insideUnitSphere * shakeIntensity * 20;
		thisTransform.localRotation = new Quaternion(
			originRotation.x + Random.Range(-shakeIntensity,shakeIntensity) * .2f,
			originRotation.y + Random.Range(-shakeIntensity,shakeIntensity) * .2f,
			originRotation.z + Random.Range(-shakeIntensity,shakeIntensity) * .2f,
			originRotation.w + Random.Range(-shakeIntensity,shakeIntensity) * .2f);

		// Decay is per frame, not per second: ShakeCamera(0.2f, 0.001f) lasts 200 frames.
		shakeIntensity -= shakeDecay;
	}

	public static void ShakeCamera(float thisShakeIntensity, float thisShakeDecay) {
		// Origin is whatever pose the camera has at call time.
		originPosition = thisTransform.localPosition;
		originRotation = thisTransform.localRotation;

		shakeIntensity = thisShakeIntensity;
		shakeDecay = thisShakeDecay;

		cameraPositionsReseted = false;
	}

	static void DebugCameraShake()
	{
		if(Input.GetKeyDown(KeyCode.L))
		{
			ShakeCamera(.2f, .001f);
		}
	}

	void ResetCameraPosition(){
		if (!cameraPositionsReseted) {
			// Snaps to zero position and identity rotation, not to the captured origin.
			thisTransform.localPosition = Vector3.zero;
			thisTransform.localRotation = Quaternion.identity;
			cameraPositionsReseted = true;
		}
	}


	// BLUR

	public void ToggleBlurMainCamera(int direction){
		blurDirection = direction;

		// Only fading in enables the blur component; BlurMainCamera disables it once a fade out
		// reaches zero.
		if (blurDirection == 1 && !blurScript.enabled) {
			blurScript.enabled = true;
		}

		if (!blurMainCamera) {
			blurMainCamera = true;
		}
	}

	public void GoToTargetBlur(){
		blurScript.enabled = true;
		blurScript.blurSize = targetBlurSize;
		// Full index, so a later fade out starts from full blur.
		blurIndex = 1;
	}

	void BlurMainCamera(){
		// set blur size
		blurIndex = Mathf.Clamp (blurIndex + Time.deltaTime * blurDirection * blurSpeed, 0, 1);

		blurScript.blurSize = Mathf.Lerp (0, targetBlurSize, blurIndex);

		// deactivate blur
		if (blurDirection == 1 && blurScript.blurSize == targetBlurSize) {
			blurMainCamera = false;
		} else
		if (blurDirection == -1 && blurScript.blurSize == 0 && blurMainCamera) {
			blurMainCamera = false;
			blurScript.enabled = false;
		}
	}



	// FEAR EFFECT

	// change scripts
	void GetStingEffectScripts(){
		myFishEye = GetComponent<Fisheye_C> ();
		myFastBloom = GetComponent<FastBloom_C> ();
		myMotionBlur = GetComponent<MotionBlur> ();
		myVortexEffect = GetComponent<VortexEffect> ();
	}

	void EnableStingEffectScripts(bool condition){
		myFishEye.enabled = condition;
		myFastBloom.enabled = condition;
		myMotionBlur.enabled = condition;
		myVortexEffect.enabled = condition;
	}

	// sting effect
	public void ActivateLettersStingEffect(bool condition){
		if (condition) {
			// Rebuilds the list from letter-tagged objects with a LetterBehaviour; the false
			// branch reuses the list from the last true call, so letters added since are not
			// reverted.
			letterBehaviours = new List<LetterBehaviour> ();
			GameObject[] letters = GameObject.FindGameObjectsWithTag ("letter");
			for (int i = 0; i < letters.Length; i++) {
				if (letters [i].GetComponent<LetterBehaviour> ()) {
					letterBehaviours.Add (letters [i].GetComponent<LetterBehaviour> ());
				}
			}

			for (int i = 0; i < letterBehaviours.Count; i++) {
				letterBehaviours [i].GoToFearEffect (true);
			}
		} else {
			for (int i = 0; i < letterBehaviours.Count; i++) {
				letterBehaviours [i].GoToFearEffect (false);
			}
		}


	}

	public void StartStingEffect(){
		
		stingEffectRotationActive = true;
		stingEffect = 1;

		int[] rotationDirectionValues = new int[]{ -1, 1 };
		rotationDirection = rotationDirectionValues [Random.Range (0, 2)];

		float[] xOffsetValues = new float[]{ -cameraHorizontalOffset, cameraHorizontalOffset };
		// Flips the stored offset's sign at random while keeping its size, 2 after Awake.
		cameraHorizontalOffset = xOffsetValues [Random.Range (0, 2)];

		// Vertical offset lies within ±|horizontal offset|, e.g. -2 to 2.
		cameraVerticalOffset = Random.Range (-Mathf.Abs (cameraHorizontalOffset), Mathf.Abs (cameraHorizontalOffset));

		EnableStingEffectScripts (true);
		myClasses.ColorManager.ChangeOverlayColor (3, 0, Overlay.cinematicColorChangeSpeed);
		ActivateLettersStingEffect (true);
	}

	public void EndStingEffect(){
		stingEffectRotationActive = false;
		// With -1, DoStingEffect fades the effects and eases the camera home; the scripts are
		// disabled once the index reaches 0.01.
		stingEffect = -1;
		myClasses.ColorManager.ChangeOverlayColor (0, 0, Overlay.cinematicColorChangeSpeed);
		ActivateLettersStingEffect (false);
	}

	public void ResetStingEffect(){
		
		stingEffectRotationActive = false;
		// Skipped when the effect is already fully faded.
		if (stingEffectIndex != 0) {
			thisTransform.localPosition = Vector3.zero;

			myFishEye.strengthY = 0;
			myFishEye.strengthX = 0;

			myFastBloom.intensity = 0;

			myMotionBlur.blurAmount = 0;

			myVortexEffect.angle = 0;

			EnableStingEffectScripts (false);
			stingEffectIndex = 0;
			blurDirection = -1;
			stingEffect = -1;
			thisTransform.localEulerAngles = Vector3.zero;
			thisTransform.parent.localEulerAngles = Vector3.zero;
			myClasses.ColorManager.ChangeOverlayColor (0, 0, Overlay.cinematicColorChangeSpeed);
		}
	}

	void ResetRotation(Transform myTransform, float effectOutSpeed){
		Vector3 thisRotation = myTransform.localEulerAngles;
		float thisRotationZ = thisRotation.z;
		// Steps z toward 0 the shorter way: (0,180] decreases, (180,360) increases. E.g. z 10 with
		// step 15 clamps to 0; z 350 gives 365, clamped to 360, the same angle as 0.
		if (thisRotationZ > 0 && thisRotationZ <= 180) {
			thisRotationZ = Mathf.Clamp (thisRotationZ - effectOutSpeed, 0, 360);
		} else if (thisRotationZ < 360 && thisRotationZ > 180) {
			thisRotationZ = Mathf.Clamp (thisRotationZ + effectOutSpeed, 0, 360);
		}

		thisRotation.z = thisRotationZ;
		myTransform.localEulerAngles = thisRotation;
	}

	void ResetFearEffectRotation(){
		stingEffectRotationActive = false;

		thisTransform.localPosition = Vector3.zero;
		thisTransform.parent.localEulerAngles = Vector3.zero;
		thisTransform.localEulerAngles = Vector3.zero;

	}

	void DoStingEffect(int direction){
		// Skipped once the index passes 0.99 on fade in or drops to 0.01 on fade out.
		if ((direction == 1 && stingEffectIndex < 0.99f) || (direction == -1 && stingEffectIndex > 0.01f)) {
			if (direction == 1) {
				// Each frame closes a deltaTime × speed share of the gap: at speed 1 and 50 fps
				// about 2%, so 0 to 0.99 takes about 228 frames.
				stingEffectIndex = Mathf.Lerp (stingEffectIndex, 1, Time.deltaTime * effectFadeInSpeed);
			} else {
				stingEffectIndex = Mathf.Lerp (stingEffectIndex, 0, Time.deltaTime * effectFadeOutSpeed);
			}

			myFishEye.strengthY = Mathf.Lerp (0, deformationStrength.x, stingEffectIndex);
			myFishEye.strengthX = Mathf.Lerp (0, deformationStrength.y, stingEffectIndex);

			myFastBloom.intensity = Mathf.Lerp (0, 2.5f, stingEffectIndex);

			myMotionBlur.blurAmount = Mathf.Lerp (0, motionBlurStrength, stingEffectIndex);

			myVortexEffect.angle = Mathf.Lerp (0, vortexStrength, stingEffectIndex);

			// Snapping to 0 and disabling the scripts ends the fade out; the outer test then skips
			// later frames.
			if (direction == -1 && stingEffectIndex <= 0.01f) {
				stingEffectIndex = 0;
				EnableStingEffectScripts (false);
			}
		}

		if (direction == 1) {
			// rotate
			Vector3 pos = new Vector3 (cameraHorizontalOffset, cameraVerticalOffset, 0);

			thisTransform.localPosition = Vector3.Lerp (thisTransform.localPosition, pos, Time.deltaTime * rotationAcceleration);
			// Orbits the parent about the z axis through the grandparent's position at
			// cameraRotationSpeed degrees per second, signed by rotationDirection.
			thisTransform.parent.RotateAround (thisTransform.parent.parent.position , new Vector3 (0, 0, rotationDirection), Time.deltaTime * cameraRotationSpeed);

					// Zero world rotation keeps the camera itself upright while its parent turns.
					thisTransform.eulerAngles = Vector3.zero;
		} else if (thisTransform.localPosition != Vector3.zero) {
			float outSpeed = Time.deltaTime * effectFadeOutSpeed;
			thisTransform.localPosition = Vector3.Lerp (thisTransform.localPosition, Vector3.zero, outSpeed);
			// Rotation steps outSpeed × 10 degrees per frame, e.g. 0.1° at 50 fps with fade-out
			// speed 0.5.
			ResetRotation (thisTransform.parent, outSpeed*10);
			ResetRotation (thisTransform, outSpeed*10);

			// Only x is checked; once it is near zero the whole pose snaps to rest.
			if (Mathf.Abs(thisTransform.localPosition.x) < 0.01f) {
				ResetFearEffectRotation ();
			}
		}
	}

	// past effect

	public void ActivatePastEffect(bool condition){
		myNoiseEffect.enabled = condition;
		if (condition) {
			// SendMessage reaches components on this GameObject; with the default option Unity
			// logs an error if none has the method.
			SendMessage ("ActivateColorCorrection");
		} else {
			SendMessage ("DeactivateColorCorrection");
		}
	}

	public IEnumerator ActivatePastEffectIn(float seconds, bool condition){
		// Runs only when started with StartCoroutine.
		yield return new WaitForSeconds (seconds);
		ActivatePastEffect (condition);
	}

	public static bool FearEffectActive(){
		// EndStingEffect clears this at once, while the visual fade out continues.
		return stingEffectRotationActive;
	}




}
