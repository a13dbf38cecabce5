using UnityEngine;

/// <summary>
/// A platform that carries the hero: the hero is parented to it while standing on it.
/// </summary>
public class MovingPlatformParenting : MonoBehaviour
{
	Transform thisTransform;

	/// <summary>
	/// Must run before collisions count; until then both handlers do nothing.
	/// </summary>
	public void IniTialize()
	{
		thisTransform = transform;
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if (thisTransform && collision.collider.CompareTag("Player"))
		{
			collision.collider.transform.parent = thisTransform;
		}
	}

	void OnCollisionExit2D(Collision2D collision)
	{
		// Only a hero parented to this platform is released, so another parent stays untouched.
		if (thisTransform && collision.collider.transform.parent == thisTransform)
		{
			collision.collider.transform.parent = null;
		}
	}
}
