using UnityEngine;

// A localised text held by a scene object (e.g. the credits).
public class TranslatableString : MonoBehaviour
{
	public string Translation;
}
