using UnityEngine;

/// <summary>
/// On the "level boundaries" child of the World: the level's area in world space. A letter outside it is lost.
/// </summary>
public class LevelBoundaries : MonoBehaviour
{
	public Rect area;

	public bool IsOutside(LetterBehaviour letter)
	{
		return !area.Contains(letter.transform.position);
	}
}
