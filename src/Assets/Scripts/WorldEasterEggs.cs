/*
 * Spawns and removes the visual effects that appear when the player spells certain words, keyed by
 * an integer easter egg index. SwitchEasterEggs starts an effect for the crafted letters and
 * ResetEasterEggs undoes it. Between the two calls, the spawned objects or affected letters are
 * kept in one of three dictionaries under that index. Every start path that records state uses
 * Dictionary.Add, so an index has to be reset before it can start again. DestroyAllEasterEggs
 * destroys every tracked object and replaces all three dictionaries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using myClasses;

public class WorldEasterEggs : MonoBehaviour
{
	/// <summary>
	/// Filled from Resources in Awake, so any value set in the inspector is replaced. The switch
	/// below picks prefabs by their position in this array.
	/// </summary>
	public GameObject[] easterEggPrefabs;
	/// <summary>
	/// Per easter egg index, the objects a reset needs. For PEN, RASP, AIR and WIND these are
	/// letter GameObjects whose Letter component is read later. For the other effects they are the
	/// spawned assets themselves.
	/// </summary>
	private Dictionary<int,GameObject[]> easterEggObjects;

	/// <summary>
	/// Position stored when PAST or OLD starts, read back by the range check on reset.
	/// </summary>
	public Dictionary<int,Vector2> wordPosition;
	/// <summary>
	/// Letters changed by HOSTEL or GOO, kept so the reset can reach the same letters.
	/// </summary>
	public Dictionary<int,Letter[]> letterLists;

	/// <summary>
	/// Each value is the integer index that SwitchEasterEggs and ResetEasterEggs receive. Only the
	/// values with a case below do anything.
	/// </summary>
	private enum EasterEggIndexes
	{
		PEN = 0,
		AIR = 1,
		WIND = 2,
		RASP = 3,
		RAVE = 4,
		PAST = 5,
		OLD = 6,
		WASP = 7,
		METEOR = 8,
		ROOT = 9,
		ROSE = 10,
		SPIDER = 11,
		HOSTEL = 12,
		RIP = 13,
		SPIREA = 14,
		CEPE = 15,
		GRASS = 16,
		SEED = 17,
		HIVE = 18,
		IVY = 19,
		CLOVER = 20,
		GOO = 21,
		DEATH = 22,
		DEAD = 23,
		KILL = 24,
		SUICIDE = 25,
	}

	void Awake ()
	{
		// The prefab array is filled first, because the spawn methods index into it.
		GetEasterEggPrefabs ();

		easterEggObjects = new Dictionary<int, GameObject[]> ();
		wordPosition = new Dictionary<int, Vector2> ();
		letterLists = new Dictionary<int, Letter[]> ();
	}

	void GetEasterEggPrefabs ()
	{
		// The array is sized from one LoadAll call, and each slot is then taken from a fresh call
		// at the same position.
		easterEggPrefabs = new GameObject[Resources.LoadAll ("EasterEggs/EasterEggPrefabs", typeof(GameObject)).Length];
		for (int i=0; i<easterEggPrefabs.Length; i++) {	
			easterEggPrefabs [i] = Resources.LoadAll ("EasterEggs/EasterEggPrefabs", typeof(GameObject)) [i] as GameObject;
		}
	}

	/// <summary>
	/// Attaches one copy of the prefab to the first letter and one to the last. If the word has a
	/// single letter, both copies go on that letter. The dictionary stores the two letters rather
	/// than the copies, because the reset paths reach the particles through each letter's
	/// LetterEasterEgg.
	/// </summary>
	void AddReactiveAssetToLetter (
		int easterEggIndex,
		int prefabIndex,
		Letter firstLetter,
		Letter lastLetter, 
		bool emisionByMovement
	)
	{
		GameObject particlesOne = Instantiate (easterEggPrefabs [prefabIndex], firstLetter.masterTransform.position, Quaternion.identity);
		GameObject particlesTwo = Instantiate (easterEggPrefabs [prefabIndex], lastLetter.masterTransform.position, Quaternion.identity);
		// Shifts the attached copy down by half the first letter's height. For example,
		// halfscale.y of 0.5 gives (0, -0.5).
		Vector2 autoPositionCorrection = new Vector2 (0, -firstLetter.letterBehaviour.halfscale.y);

		firstLetter.myEasterEgg.ParentToLetter (particlesOne.transform, autoPositionCorrection);
		lastLetter.myEasterEgg.ParentToLetter (particlesTwo.transform, autoPositionCorrection);
		easterEggObjects.Add (easterEggIndex, new GameObject[ ] {firstLetter.gameObject, lastLetter.gameObject});

		// When set, the letters emit only while they move. DestroyParticlesInLettersIn can undo
		// this with its cancel flag.
		if (emisionByMovement) {
			firstLetter.myEasterEgg.LetterMovementEmision ();
			lastLetter.myEasterEgg.LetterMovementEmision ();
		}

	}

	GameObject InstantiateAsset (int prefabIndex, Vector3 position)
	{
		return Instantiate (easterEggPrefabs [prefabIndex], position, Quaternion.identity);
	}

	/// <summary>
	/// Spawns a single asset and records it as the one-element array for this index. The optional
	/// parent is applied after spawning, so the asset keeps the world position it was given.
	/// </summary>
	void InstantiateAndAddAssetToEasterEggsList (
		int easterEggIndex, 
		int prefabIndex,
		Vector3 position,
		Transform parent = null ){
		easterEggObjects.Add (easterEggIndex, new GameObject[ ] {
			InstantiateAsset (prefabIndex, position)
		});

		if (parent) {
			easterEggObjects [easterEggIndex] [0].transform.parent = parent;
		}
	}

	void ParentToLetter (Letter letter, GameObject child, Vector2 positionCorrection)
	{
		letter.myEasterEgg.ParentToLetter (child.transform, positionCorrection);
	}

	/// <summary>
	/// Overwrites a slot that already exists. It is used to swap a spawned asset for the letter it
	/// was parented to.
	/// </summary>
	void AddLetterToDictionary (GameObject theObject, int easterEggIndex, int objectIndex)
	{
		easterEggObjects [easterEggIndex] [objectIndex] = theObject;
	}

	/// <summary>
	/// After parenting, slot 0 can be replaced by the letter. AIR and WIND need the letter there,
	/// because their reset reads the Letter component. RAVE keeps the asset there, because its
	/// reset reads the asset's Animator.
	/// </summary>
	void InstantiateAndParentToLetter (
		int easterEggIndex,
		int prefabIndex,
		Letter wordcraftLetter,
		Vector3 positionCorrection,
		bool addLetterToDictionary
	)
	{
		InstantiateAndAddAssetToEasterEggsList (
			easterEggIndex, 
			prefabIndex, 
			wordcraftLetter.thisTransform.position
		);
		ParentToLetter (
			wordcraftLetter, 
			easterEggObjects [easterEggIndex] [0], 
			positionCorrection
		);

		if (addLetterToDictionary) {
			AddLetterToDictionary (wordcraftLetter.gameObject, easterEggIndex, 0);
		}
	}

	/// <summary>
	/// Expects every stored object to carry a Letter component, which AddReactiveAssetToLetter
	/// guarantees.
	/// </summary>
	void DestroyPenLikeAssets (int easterEggIndex)
	{
		for (int i=0; i<easterEggObjects[easterEggIndex].Length; i++) {
			easterEggObjects[easterEggIndex][i].GetComponent<Letter>().myEasterEgg.DestroyTrailRenderer();
		}
		easterEggObjects.Remove (easterEggIndex);

	}

	void DestroyParticlesInLettersIn (
		float seconds, 
		int easterEggIndex, 
		bool cancelEmisionByMovement
	)
	{
		// Empty slots, such as letters already destroyed, are skipped.
		for (int i=0; i<easterEggObjects[easterEggIndex].Length; i++) {

			if (easterEggObjects [easterEggIndex] [i]) {
				LetterEasterEgg letterEggComponent = easterEggObjects [easterEggIndex] [i].GetComponent<Letter> ().myEasterEgg;
				letterEggComponent.DestroyParticlesIn (seconds);

				if (cancelEmisionByMovement) {
					letterEggComponent.ResetLetterMovementEmision ();
				}
			}

		}
		easterEggObjects.Remove (easterEggIndex);
	}

	void DestroyParticlesIn (float seconds, int easterEggIndex)
	{
		// Turns off emission first, so particles already alive can play out until the delayed
		// Destroy removes the object.
		for (int i=0; i<easterEggObjects[easterEggIndex].Length; i++) {
			ParticleEmitter[] particles = easterEggObjects [easterEggIndex] [i].GetComponentsInChildren <ParticleEmitter> ();
			foreach (ParticleEmitter thisEmmitter in particles) {
				thisEmmitter.emit = false;
			}

			Destroy (easterEggObjects [easterEggIndex] [i], seconds);

		}
		easterEggObjects.Remove (easterEggIndex);
	}

	void DestroyAssetsInDictionary (int easterEggIndex)
	{
		for (int i=0; i<easterEggObjects[easterEggIndex].Length; i++) {
			Destroy (easterEggObjects [easterEggIndex] [i]);
		}
		easterEggObjects.Remove (easterEggIndex);
	}

	/// <summary>
	/// Sets the animator's "off" flag instead of destroying, leaving the removal of each asset to
	/// its own animation.
	/// </summary>
	void DeactivateThroughEasterEggsAnimation (int easterEggIndex)
	{

		for (int i=0; i<easterEggObjects[easterEggIndex].Length; i++) {

			if (easterEggObjects [easterEggIndex] [i]) {
				easterEggObjects [easterEggIndex] [i].GetComponentInChildren<Animator> ().SetBool ("off", true);
			}

		}

		if (easterEggObjects.ContainsKey (easterEggIndex)) {
			easterEggObjects.Remove (easterEggIndex);
		}

	}

	/// <summary>
	/// Offsets the camera's x and y and forces z to 0, putting the result on the 2D play plane.
	/// </summary>
	Vector3 MainCameraPosition (Vector2 correction)
	{
		Vector3 thePosition = Camera.main.transform.position;
		thePosition.x += correction.x;
		thePosition.y += correction.y;
		thePosition.z = 0;

		return thePosition;
	}

	/// <summary>
	/// Spawns the asset and hands it a target to follow. The FollowTransform receives the lerp
	/// settings unchanged.
	/// </summary>
	void InstantiateFlyingInAsset (
		int easterEggIndex, 
		int prefabIndex, 
		Vector3 position, 
		Transform followTransform, 
		float dynamicLerpSpeed, 
		bool linearLerp, 
		float linearLerpSpeed, 
		bool stopLinearWhenTargetReached
	)
	{
		InstantiateAndAddAssetToEasterEggsList (easterEggIndex, prefabIndex, position);
		easterEggObjects [easterEggIndex] [0].GetComponent<FollowTransform> ().SetTheTransform (followTransform, dynamicLerpSpeed, linearLerp, linearLerpSpeed, stopLinearWhenTargetReached);
	}

	void InstantiateMeteor ()
	{
		// Random.Range with ints excludes the upper bound, so the meteor starts between 8 units
		// left and 19 units right of the camera's left-center bound. It also starts 8 units above
		// the top bound. Its movement is randomized by the SimpleMovement component, not stored,
		// and no reset case handles METEOR.
		GameObject meteor = Instantiate (
			easterEggPrefabs [6],
			new Vector3 (
				CameraManager.CameraLeftCenterBound () + Random.Range (-8, 20),
				CameraManager.CameraTopBound () + 8,
				0
			),
			Quaternion.identity);
		SimpleMovement simpleMovementComponent = meteor.GetComponentInChildren<SimpleMovement> ();
		simpleMovementComponent.SetRandomVerticalSpeed (-25, -30);
		simpleMovementComponent.Set2DRandomScale (0.5f, 0.7f);
		simpleMovementComponent.SetRandomEulerAnglesInZ (10, 40);
	}

	Transform HeroHead ()
	{
		// Stays null when there is no hero controller, so the follower receives a null target.
		Transform theHeroHead = null;

		if (World.myHeroController) {
			theHeroHead = World.myHeroController.heroHead;
		}

		return theHeroHead;
	}

	/// <summary>
	/// Spawns doubleCount assets per letter. Integer division i / doubleCount maps consecutive
	/// assets to the same letter. With 2 letters and doubleCount 3, assets 0 to 2 go to letter 0
	/// and assets 3 to 5 go to letter 1.
	/// </summary>
	void InstantiateRandomAssetAtEveryLetter (
		int easterEggIndex,
		Letter[] wordcraftLetters,
		int doubleCount,
		int prefabMinIndex, 
		int prefabMaxIndex,
		Vector2 randomHorizontalOffsset,
		Vector2 randomVerticalOffset,
		Vector2 randomAnimationSpeed,
		bool parentToLetter = false
	)
	{

		int assetsAmount = wordcraftLetters.Length * doubleCount;
		easterEggObjects.Add (easterEggIndex, new GameObject[assetsAmount]);

		int[] mirroredFlipXScaleValues = new int[ ] { -1, 1 };
		float previousHorizontalOffset = 0;
		for (int i=0; i<assetsAmount; i++) {
			Vector3 newPosition = wordcraftLetters [i / doubleCount].thisTransform.position;
			float temporaryRandomHorizontalOffset = 0;


			temporaryRandomHorizontalOffset = Random.Range (
				randomHorizontalOffsset.x,
				randomHorizontalOffsset.y
			);

			// The sign of each horizontal offset is flipped if it matches the previous one. For
			// example, 0.3 followed by a draw of 0.2 becomes -0.2, and a next draw of 0.4 is kept.
			if (previousHorizontalOffset != 0) {

				if (previousHorizontalOffset < 0 &&
					temporaryRandomHorizontalOffset < 0 ||
					previousHorizontalOffset > 0 &&
					temporaryRandomHorizontalOffset > 0) {
					temporaryRandomHorizontalOffset *= -1; // for ensuring that instantiate positions alternates in opposite sides

				}
			
			}

			// A zero draw with no prior offset falls back to the range's lower bound, so later
			// draws still have a sign to alternate against.
			if (previousHorizontalOffset == 0 && temporaryRandomHorizontalOffset == 0) {
				temporaryRandomHorizontalOffset = randomHorizontalOffsset.x;
			}

			previousHorizontalOffset = temporaryRandomHorizontalOffset;
			newPosition.x += temporaryRandomHorizontalOffset;
			newPosition.y += Random.Range (
				randomVerticalOffset.x, 
				randomVerticalOffset.y
			);

			// The int overload of Random.Range excludes prefabMaxIndex. ROOT therefore picks from
			// prefabs 7, 8 and 9, and SEED always uses prefab 22.
			easterEggObjects [easterEggIndex] [i] = Instantiate (
				easterEggPrefabs [
					Random.Range (
						prefabMinIndex,
						prefabMaxIndex
					)
				],
				newPosition, 
				Quaternion.identity);

			Vector3 flippedScale = Vector3.one;
			// Random.Range(0, 2) returns 0 or 1, which picks a mirrored or normal x scale.
			flippedScale.x = mirroredFlipXScaleValues [Random.Range (0, 2)];
			easterEggObjects [easterEggIndex] [i].transform.localScale = flippedScale;

			// Vector2.one acts as a value that keeps the Animator's own speed. Every caller in
			// this file passes (0.5, 1.5).
			if (randomAnimationSpeed != Vector2.one) {
				easterEggObjects [easterEggIndex] [i].GetComponentInChildren<Animator> ().speed = Random.Range (randomAnimationSpeed.x, randomAnimationSpeed.y);
			}

			if (parentToLetter) {
				easterEggObjects [easterEggIndex] [i].transform.parent = wordcraftLetters [i / doubleCount].masterTransform;
			}
		}
	
	}

	/// <summary>
	/// Waits until the end of the frame, so the animator sees the index for the current frame
	/// before it is cleared to -1.
	/// </summary>
	IEnumerator ResetEasterEggIndex (Animator theAnimator)
	{
		yield return new WaitForEndOfFrame ();

		if (theAnimator) {
			theAnimator.SetInteger ("easterEgg_index", -1);
		}

	}

	/// <summary>
	/// Sets the index and word-craft flag on every letter. The index is cleared one frame later,
	/// while the flag stays on until ResetEasterEggWordCraft.
	/// </summary>
	void EasterEggWordCraft (int easterEggIndex, Letter[] wordcraftLetters)
	{
		for (int i=0; i<wordcraftLetters.Length; i++) {
			Animator letterAnimator = wordcraftLetters [i].letterBehaviour.myAnimator;
			letterAnimator.SetInteger ("easterEgg_index", easterEggIndex);
			letterAnimator.SetBool ("easterEgg_word_craft", true);
			StartCoroutine (ResetEasterEggIndex (letterAnimator));
		}

		letterLists.Add (easterEggIndex, wordcraftLetters);
	}

	void ResetEasterEggWordCraft (int easterEggIndex)
	{
		for (int i=0; i<letterLists[easterEggIndex].Length; i++) {
			letterLists [easterEggIndex] [i].letterBehaviour.myAnimator.SetBool ("easterEgg_word_craft", false);
		}

		letterLists.Remove (easterEggIndex);
	}

	/// <summary>
	/// Chains each letter's goo to the targets of the next letter's goo and starts gooifying after
	/// 0.2 seconds. The last letter has no next one and only gets its rotation fixed.
	/// </summary>
	void SetUpGoo (int easterEggIndex, Letter[] wordcraftLetters)
	{
		letterLists.Add (easterEggIndex, wordcraftLetters);

		for (int i=0; i<wordcraftLetters.Length; i++) {
			GooController currentGoo = (
				wordcraftLetters [i].letterBehaviour.gameObject.GetComponentInChildren<GooController> ()
			);
			GooController nextGoo = null;
			if (i + 1 < wordcraftLetters.Length) {
				nextGoo = (
					wordcraftLetters [i + 1].letterBehaviour.gameObject.GetComponentInChildren<GooController> ()
				);
			}

			if (nextGoo) {
				currentGoo.SetGoosTargets (nextGoo.GetThisTargets ());
				currentGoo.StartCoroutine (currentGoo.GooifyInSeconds (0.2f, true));
				currentGoo.FixRotation (true);
			} else {
				currentGoo.FixRotation (true);
			}
		}

	}

	public void ResetGoo (int easterEggIndex)
	{
		for (int i=0; i<letterLists[easterEggIndex].Length; i++) {
			GooController currentGoo = (
				letterLists [easterEggIndex] [i].letterBehaviour.gameObject.GetComponentInChildren<GooController> ()
			);
			// Stopping coroutines first cancels any GooifyInSeconds still pending from SetUpGoo,
			// so it cannot re-gooify after this reset.
			currentGoo.StopAllCoroutines ();
			currentGoo.Gooify (false);
			currentGoo.FixRotation (false);
		}

		letterLists.Remove (easterEggIndex);
	}


	/////////////////////  FUNCTIONS USED BY WORLD ////////////////////

	public void SwitchEasterEggs (int easterEggIndex, Letter[] wordcraftLetters)
	{
		Debug.Log ("switch easter: " + easterEggIndex);

		// Integer literals are indexes into easterEggPrefabs.
		switch (easterEggIndex) {
		case (int)EasterEggIndexes.PEN:
			// PEN and RASP use the same attachment, but only RASP ties emission to movement and
			// uses prefab 2 instead of 0.
			AddReactiveAssetToLetter (
				easterEggIndex,
				0,
				wordcraftLetters [0],
				wordcraftLetters [wordcraftLetters.Length - 1],
				false
			);
			break;
		case (int)EasterEggIndexes.AIR:
		case (int)EasterEggIndexes.WIND:
			InstantiateAndParentToLetter (
				easterEggIndex,
				1,
				wordcraftLetters [wordcraftLetters.Length - 1],
				new Vector2 (
					20,
					10
				), //positio correction
				true
			);
			break;
		case (int)EasterEggIndexes.RASP:
			AddReactiveAssetToLetter (
				easterEggIndex,
				2,
				wordcraftLetters [0],
				wordcraftLetters [wordcraftLetters.Length - 1],
				true
			);
			break;
		case (int)EasterEggIndexes.RAVE:
			// Needs at least three letters, because the asset is attached to the third one.
			InstantiateAndParentToLetter (
				easterEggIndex,
				4,
				wordcraftLetters [2],
				new Vector3 (
					0,
					12,
					0
				), //positio correction
				false
			);
			break;
		case (int)EasterEggIndexes.PAST:
		case (int)EasterEggIndexes.OLD:

			StartCoroutine (Camera.main.GetComponent<MainCamera> ().ActivatePastEffectIn (0.15f, true));
			// Records a zero position, which ResetEasterEggs later compares with the hero's
			// position.
			wordPosition.Add (easterEggIndex, Vector2.zero);
			break;
		case (int)EasterEggIndexes.WASP:
		case (int)EasterEggIndexes.HIVE: 
			// Starts 2 units past the camera's right bound at top-center height, then flies toward
			// the hero's head.
			InstantiateFlyingInAsset (
				easterEggIndex, 
				5, 
				new Vector3 (
					CameraManager.CameraRightBound () + 2,
					CameraManager.CameraTopCenterBound (),
					0), 
				HeroHead (), 
				6, 
				true, 
				0.4f, 
				true);
			break;

		case (int)EasterEggIndexes.METEOR: 
			InstantiateMeteor ();
			break;

		case (int)EasterEggIndexes.ROOT:

			InstantiateRandomAssetAtEveryLetter (
				easterEggIndex, 
				wordcraftLetters, 
				3,
				7,
				10,
				new Vector2 (-0.5f, 0.5f),
				new Vector2 (-0.07f, -0.12f),
				new Vector2 (0.5f, 1.5f)
			);
			break;

		case (int)EasterEggIndexes.ROSE: 
			
			// Spawned 1 unit right of the second letter and half a letter height lower, then
			// parented to the third letter's master transform.
			InstantiateAndAddAssetToEasterEggsList (easterEggIndex, 10, new Vector3 (wordcraftLetters [1].thisTransform.position.x + 1, wordcraftLetters [1].thisTransform.position.y -
			wordcraftLetters [1].letterBehaviour.halfscale.y, 0), wordcraftLetters [2].masterTransform);

			break;

		case (int)EasterEggIndexes.SPIDER: 

			// The spider's x is the camera's x plus an int from -15 to 14. It is not recorded in
			// easterEggObjects.
			InstantiateAsset (
				11,
				new Vector3 (
					MainCameraPosition (new Vector2 (Random.Range (-15, 15), 0)).x,
					CameraManager.CameraTopBound () + 11,
					0
				)
			);
			break;

		case (int)EasterEggIndexes.HOSTEL: 
			EasterEggWordCraft (easterEggIndex, wordcraftLetters);
			break;

		case (int)EasterEggIndexes.RIP: 
		case (int)EasterEggIndexes.DEATH: 
		case (int)EasterEggIndexes.DEAD: 
		case (int)EasterEggIndexes.KILL: 
		case (int)EasterEggIndexes.SUICIDE: 
			// The asset spawns 12 units above the hero. It goes into the World list of extra
			// objects for death handling instead of easterEggObjects, so these indexes have no
			// reset case.
			Vector3 easterEggPosition = World.hero.transform.position;
			easterEggPosition.y += 12;
			World.destroyOnDeathAdditionalGameObjects.Add (
				InstantiateAsset (
					12,
					easterEggPosition
				)
			);
			World.myHeroController.BalanceOut ();
			WordCraft.BrakePushedWord ();
			break;

		case (int)EasterEggIndexes.SPIREA: 

			InstantiateRandomAssetAtEveryLetter (
				easterEggIndex, 
				wordcraftLetters, 
				3,
				13,
				17,
				new Vector2 (-0.8f, 0.8f),
				new Vector2 (-1, 0f),
				new Vector2 (0.5f, 1.5f),
				true
			);
			break;

		case (int)EasterEggIndexes.CEPE: 

			InstantiateRandomAssetAtEveryLetter (
				easterEggIndex, 
				wordcraftLetters, 
				4,
				17,
				20,
				new Vector2 (-0.8f, 0.8f),
				new Vector2 (-1, 0f),
				new Vector2 (0.5f, 1.5f),
				true
			);
			break;

		case (int)EasterEggIndexes.GRASS: 

			InstantiateRandomAssetAtEveryLetter (
				easterEggIndex, 
				wordcraftLetters, 
				4,
				20,
				22,
				new Vector2 (-0.8f, 0.8f),
				new Vector2 (-1, -0.2f),
				new Vector2 (0.5f, 1.5f),
				true
			);
			break;

		case (int)EasterEggIndexes.SEED: 

			InstantiateRandomAssetAtEveryLetter (
				easterEggIndex, 
				wordcraftLetters, 
				5,
				22, 
				23,
				new Vector2 (-0.8f, 0.8f),
				new Vector2 (-1, -0.2f),
				new Vector2 (0.5f, 1.5f),
				true
			);
			break;

		case (int)EasterEggIndexes.IVY: 
		
			InstantiateRandomAssetAtEveryLetter (
				easterEggIndex, 
				wordcraftLetters, 
				4,
				23, 
				24,
				new Vector2 (-0.8f, 0.8f),
				new Vector2 (-0.4f, 0),
				new Vector2 (0.5f, 1.5f),
				true
			);
			break;

		case (int)EasterEggIndexes.CLOVER: 

			InstantiateRandomAssetAtEveryLetter (
				easterEggIndex, 
				wordcraftLetters, 
				2,
				24, 
				25,
				new Vector2 (-0.8f, 0.8f),
				new Vector2 (-1, 0),
				new Vector2 (0.5f, 1.5f),
				true
			);
			break;

		case (int)EasterEggIndexes.GOO: 
			SetUpGoo (easterEggIndex, wordcraftLetters);
			break;

		default:
			break;
		}
	}

	public void ResetEasterEggs (int easterEggIndex)
	{
		switch (easterEggIndex) {
		
		case (int)EasterEggIndexes.PEN:
			DestroyPenLikeAssets (easterEggIndex);
			break;

		case (int)EasterEggIndexes.AIR:
		case (int)EasterEggIndexes.WIND:
			DestroyParticlesInLettersIn (2, easterEggIndex, false);
			break;

		case (int)EasterEggIndexes.RASP:
			DestroyParticlesInLettersIn (1, easterEggIndex, true);
			break;

		case (int)EasterEggIndexes.RAVE:
		case (int)EasterEggIndexes.ROOT:
		case (int)EasterEggIndexes.ROSE:
		case (int)EasterEggIndexes.SPIREA:
		case (int)EasterEggIndexes.CEPE:
		case (int)EasterEggIndexes.GRASS:
		case (int)EasterEggIndexes.SEED:
		case (int)EasterEggIndexes.IVY:
		case (int)EasterEggIndexes.CLOVER:

			DeactivateThroughEasterEggsAnimation (easterEggIndex);
			break;
		
		case (int)EasterEggIndexes.PAST:
		case (int)EasterEggIndexes.OLD: 

			// The past effect is turned off only when the hero controller reports the hero within
			// (15, 10) of the stored position.
			if (World.myHeroController && 
				World.myHeroController.IsInRangeOff (wordPosition [easterEggIndex], new Vector2 (15, 10))) {
				StartCoroutine (Camera.main.GetComponent<MainCamera> ().ActivatePastEffectIn (0.1f, false));
			}

			if (wordPosition.ContainsKey (easterEggIndex)) {
				wordPosition.Remove (easterEggIndex);
			}

			break;

		case (int)EasterEggIndexes.WASP:
		case (int)EasterEggIndexes.HIVE:
			DestroyParticlesIn (2, easterEggIndex);
			break;
		
		case (int)EasterEggIndexes.HOSTEL: 
			ResetEasterEggWordCraft (easterEggIndex);
			break;

		case (int)EasterEggIndexes.GOO: 
			ResetGoo (easterEggIndex);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Only destroys objects and clears the dictionaries. Letters changed by HOSTEL or GOO keep
	/// their animator and goo state.
	/// </summary>
	public void DestroyAllEasterEggs ()
	{
		foreach (int key in easterEggObjects.Keys) {
			for (int i = 0; i < easterEggObjects[key].Length; i++) {
				// Slots that are already destroyed or were never filled are skipped.
				if (easterEggObjects [key] [i]) {
					Destroy (easterEggObjects [key] [i]);
				}
			}
		}

		easterEggObjects = new Dictionary<int, GameObject[]> ();
		wordPosition = new Dictionary<int, Vector2> ();
		letterLists = new Dictionary<int, Letter[]> ();
	}

}
