using UnityEngine;

// Sits in the empty scene manager scene (the loading scene between the menu and a chapter):
// once that scene starts, the persistent Menu loads the chosen chapter.
public class EmptySceneManager : MonoBehaviour
{
	/// <summary>
	/// Runs once, on this scene's first frame. Menu.Instance must already exist by then.
	/// </summary>
	void Start()
	{
		Menu.Instance.LoadSceneFromEmptyManager();
	}
}
