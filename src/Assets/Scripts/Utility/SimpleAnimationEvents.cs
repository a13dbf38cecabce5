using UnityEngine;

// Animation-event receiver on animated objects. Animations report their name through SetAnimationName;
// monster build-ups carry how their monster is to be instantiated.
public class SimpleAnimationEvents : MonoBehaviour
{
	public bool doNotReplaceInstantiationAsset;
	public bool mirrowedInstantiation;

	string animationName = string.Empty;

	void SetAnimationName(string name)
	{
		animationName = name;
	}

	public string GetAnimationName()
	{
		return animationName;
	}
}
