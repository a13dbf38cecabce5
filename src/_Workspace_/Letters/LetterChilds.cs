using UnityEngine;

/// <summary>
/// On the root of a letter prefab: its "master letter" child (LetterBehaviour) and its "02_letterTrigger" child (Letter).
/// </summary>
public class LetterChilds : MonoBehaviour
{
	public Transform masterLetter;
	public Transform triggerLetter;
}
