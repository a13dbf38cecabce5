using UnityEngine;

public class PressWallsCheck : MonoBehaviour
{
	public AssetType assetType;

	private Transform				thisTransform;
	public SolidWalls				solidWallsScript;
	private LetterBehaviour			myLetterBehaviour;

	public bool transformIsInWallPress = false;
	public bool				leftWallPressing = false;
	public bool				rightWallPressing = false;
	public bool 			solidSteelPress = false;
	private bool			spikesTouchedLetter = false;		// if a spike has touched this word during press

	// hacky way to make var settable for special condition. Special condition in that case is that a letter hast lost the rectrictor which 
		// was used to make a SolidWord while it was touching this wall
	public bool				solidWordCrafted = false;




	void Awake()
	{
		thisTransform = transform;
		transformIsInWallPress = false;

		leftWallPressing = false;
		rightWallPressing = false;

		solidSteelPress = false;

		spikesTouchedLetter = false;

		solidWordCrafted = false;
	}


	void Start()
	{
		if(assetType == AssetType.letter) {
			myLetterBehaviour = GetComponent<LetterBehaviour>();
		}
	}


	void LateUpdate()
	{
		if(assetType == AssetType.hero && transformIsInWallPress) {
			CheckPressWalls();
		}
	}

	public enum AssetType : int
	{
		hero   = 0,
		letter = 1,
	}


	private Transform WallHit (int direction, float rayDistance)						// -1 == left ; 1 == right
	{
		Vector3 rayStart = thisTransform.position;

		if(assetType == AssetType.hero) {
			rayStart.y += 0.8f;
		}

		return myClasses.Rays.RayHit(rayStart, rayStart + Vector3.right * direction, rayDistance, World.staticGroundLayer, true);
	}


	//*	 *	 *	 *	 ParentLetter *	 *	 *	 *	 *	 *	 *
	// this part parents all child and alien child words to the same wall.
	private void ParentWordCraftLetters (Transform wall)
	{
		int horizontalWCIndex = myLetterBehaviour.letterScript.horizontalWCIndex;

		foreach(Letter horizontalLetter in WordCraft.horizontalWordsLetters[horizontalWCIndex]) {
			if(!horizontalLetter.letterBehaviour.keepAlienParenthood) {
				horizontalLetter.masterTransform.parent = wall;
				horizontalLetter.letterBehaviour.keepAlienParenthood = true;
				horizontalLetter.letterBehaviour.absoluteFixed = true;
			}
		}
	}

	private void SetWallHitConditions (Transform myRayHit, ref bool wallSideHit)
	{
		wallSideHit = true;
		if(assetType == PressWallsCheck.AssetType.letter && !SolidWordCraft()) {
			myLetterBehaviour.ParentTo(myRayHit);
		}
	}


	// method for both left and right check
	private void CheckWallConditions (Transform myRayHit, ref bool wallSideHit, int wallPosition) {

		if (myRayHit) {
			PressWallsCheck pressWallsCheck = null;

			switch (myRayHit.transform.tag) {				// -1 if left wall is hit | 1 if right wall was hit

				case "wall_press":
				{
					if (solidSteelPress) {
						spikesTouchedLetter = true;
					}

					wallSideHit = true;
				
					
					if(assetType == AssetType.letter) {
						// just make it a child of the wall if not part of a WordCraft
						if(!SolidWordCraft()) {
							myLetterBehaviour.ParentTo(myRayHit);

						} else {
							ParentWordCraftLetters(myRayHit);
						}
					}
                    break;
				}

				case "letter": case "moving_letter":
				{	

					pressWallsCheck = myRayHit.GetComponent<PressWallsCheck>();

					if(wallPosition == -1 && pressWallsCheck.leftWallPressing) {
						SetWallHitConditions(myRayHit, ref wallSideHit);

					} else if(wallPosition == 1 && pressWallsCheck.rightWallPressing) {
						SetWallHitConditions(myRayHit, ref wallSideHit);
					}
					break;
				}
					
				default: break;
			}
		}
	}

	private bool SolidWordCraft ()
	{
		bool solidWC = false;
		int horizontalWCIndex = myLetterBehaviour.letterScript.horizontalWCIndex;
	
		if(horizontalWCIndex != -1 && horizontalWCIndex != 101) {
			if(WordCraft.horizontalWordCrafts[horizontalWCIndex] == "solid" || WordCraft.horizontalWordCrafts[horizontalWCIndex] == "steel") {
				solidWC = true;
			}

		// if horizontalWCIndex == -1 or 101	-->	needed for example in the bridge lvl where the letter got unparented at the end
		} else if(solidWordCrafted) {
			solidWC = true;
		}

		return solidWC;
	}

	public void CheckPressWalls()
	{
		//*	 *	 *	 *	 RAYCASTS	 *	 *	 *	 *	 *	 *	 *	 *	 *	 *	 *	 *	 *	 *	 *

		float rightRayDistance = 0f, leftRayDistance = 0f;


		if(assetType == PressWallsCheck.AssetType.letter && !myLetterBehaviour.letterDestroyed && !myLetterBehaviour.letterLifted) {
			float theDistance = 0.2f;

			rightRayDistance = myLetterBehaviour.letterScript.triggersHalfSize[0].x + 
				myLetterBehaviour.letterScript.wcTriggers[0].offset.x
				- theDistance;

			leftRayDistance = myLetterBehaviour.letterScript.triggersHalfSize[0].x - 
				myLetterBehaviour.letterScript.wcTriggers[0].offset.x
				- theDistance;

		} else if(assetType == AssetType.hero) {	// hard coded numbers to see in editor
			float theDistance = 1f;

			rightRayDistance = theDistance;
			leftRayDistance = theDistance;
		}


		Transform rightRayHit = WallHit(1, rightRayDistance);			// -1 == left ; 1 == right
		Transform leftRayHit = WallHit(-1, leftRayDistance);




		CheckWallConditions(rightRayHit, ref rightWallPressing, 1);
		CheckWallConditions(leftRayHit, ref leftWallPressing, -1);


		//*	 *	 *	 *	 BOTH sidewalls are touched	 *	 *	 *	 *	 *	 *	 *	 *	 *	 *	 *	 *
		if ((rightWallPressing && leftWallPressing) || spikesTouchedLetter) {
			
			
			if(assetType == PressWallsCheck.AssetType.hero || 		// if the hero is pressed
			   (assetType == PressWallsCheck.AssetType.letter && 		
			    !SolidWordCraft())) {			// if the letter is not a solid wordCraft
				
				SendMessage ("PressDestroy");

				transformIsInWallPress = false;
				if(assetType == PressWallsCheck.AssetType.hero) {
					
					solidWallsScript.ResetLetters();
				}
			}
		}
	}


}
