using UnityEngine;

/// <summary>
/// The build up of a hate, doom or fear monster: the slots the word's letters lerp into.
/// </summary>
public class MonsterBuildUp : MonoBehaviour
{
	/// <summary>
	/// Slot i receives letter i of the word, so there must be at least as many slots as letters.
	/// </summary>
	public Transform[] buildUpLetters;
}
