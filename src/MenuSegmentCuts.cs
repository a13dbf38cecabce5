using UnityEngine;

// Preview picture ("cut") of the segment selected in the chapter selection; one texture per segment of the game.
public class MenuSegmentCuts : MonoBehaviour
{
	public Texture2D[] cuts;
	public int achievedSegmentsIndex;
	bool showCuts;
	Rect cutRect;

	public void StartSetup()
	{
		cutRect.height = AspectUtility.screenHeight / 4f;
		// Width follows a 16:9 frame a quarter of the screen high: a 1080-high screen gives 270 by
		// 480.
		cutRect.width = cutRect.height * 16f / 9f;
		cutRect.x = AspectUtility.xOffset + AspectUtility.screenWidth / 2f - cutRect.width / 2f;
		cutRect.y = AspectUtility.yOffset + AspectUtility.screenHeight / 2f - cutRect.height * 1.1f;
		Menu.Instance.PassSegmentSelectionIndexToSegmentCuts();
	}

	public void EnableCuts(bool condition)
	{
		showCuts = condition;
	}

	void OnGUI()
	{
		if(showCuts)
		{
			// achievedSegmentsIndex must lie inside cuts; nothing here checks the range.
			GUI.DrawTexture(cutRect, cuts[achievedSegmentsIndex]);
		}
	}
}
