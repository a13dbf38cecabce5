using UnityEngine;
using System.Collections;

/// <summary>
/// The lie monster that the word "lie" builds (SpecialPrefabs "Lie_Monster_WC"). WordCraft lerps the three letters
/// into lieAnimatedLetters, then plays the build up and switches the colliders back on.
/// </summary>
public class Lie : MonoBehaviour
{
	public GameObject justMonsterSprites;
	public Transform[] lieAnimatedLetters;
	public bool enableColliders = true;
	public bool lieDied;
	[HideInInspector] public bool bounce;
	[HideInInspector] public bool bouncingInTheAir;

	Animator animator;
	bool collidersEnabled = true;

	void Awake()
	{
		animator = GetComponentInChildren<Animator>();
	}

	void Update()
	{
		// Lets other scripts flip enableColliders. The change reaches all child colliders,
		// triggers included, on the next frame.
		if (collidersEnabled != enableColliders)
		{
			EnableColliders(enableColliders, false);
		}
	}

	public void GoToBuildUp()
	{
		animator.SetTrigger("build_up");
	}

	public IEnumerator EnableAllColliders(bool enable, float delay, bool onlyTriggers)
	{
		yield return new WaitForSeconds(delay);
		EnableColliders(enable, onlyTriggers);
	}

	/// <summary>
	/// With onlyTriggers, solid colliders keep their state. Both flags still take enable, so Update
	/// does not apply it again.
	/// </summary>
	void EnableColliders(bool enable, bool onlyTriggers)
	{
		enableColliders = enable;
		collidersEnabled = enable;
		foreach (Collider2D myCollider in GetComponentsInChildren<Collider2D>())
		{
			if (!onlyTriggers || myCollider.isTrigger)
			{
				myCollider.enabled = enable;
			}
		}
	}
}
