using UnityEngine;

// On animated objects: the name of the animation they show;
// monster build-ups carry how their monster is to be instantiated.
public class SimpleAnimationEvents : MonoBehaviour
{
	/// <summary>
	/// These flags are read by the code that instantiates the build-up's monster; this class only
	/// holds them.
	/// </summary>
	public bool doNotReplaceInstantiationAsset;
	public bool mirrowedInstantiation;

	string animationName = string.Empty;

	public string GetAnimationName()
	{
		return animationName;
	}
}
