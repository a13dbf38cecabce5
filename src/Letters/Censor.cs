using UnityEngine;

/// <summary>
/// A censor zone. Letters pass it along when they are destroyed (LetterBehaviour.DestroyLetter); no member of it is read.
/// </summary>
public class Censor : MonoBehaviour
{
}
