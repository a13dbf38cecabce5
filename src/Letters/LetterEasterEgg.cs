/*
 * Keeps a letter's attached effects in one list so they follow it, react to its motion and are
 * removed together. ParentToLetter adds an effect. While movement emission is on, Update lets the
 * effects' particle emitters run only while the master letter's rigidbody moves. The destroy calls
 * empty the list; DeparentAllEasterEggs leaves it as it is.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the easter egg effects (pen trail, wind, rasp particles) that ride on a letter's "02_letterTrigger" object.
/// </summary>
public class LetterEasterEgg : MonoBehaviour
{
	List<Transform> easterEggs = new List<Transform>();
	bool emisionByMovement;
	Letter letter;

	void Awake()
	{
		letter = GetComponent<Letter>();
	}

	public void ParentToLetter(Transform child, Vector2 positionCorrection)
	{
		// positionCorrection is an offset from the letter's centre, e.g. (0, 0.5) puts the effect
		// half a unit above it.
		child.position = transform.position + (Vector3)positionCorrection;
		child.parent = transform;
		easterEggs.Add(child);
	}

	public void LetterMovementEmision()
	{
		emisionByMovement = true;
	}

	public void ResetLetterMovementEmision()
	{
		emisionByMovement = false;
	}

	void Update()
	{
		if (emisionByMovement && letter.letterBehaviour && letter.letterBehaviour.thisRigisbody2D)
		{
			// A speed of 0.1 units per second or less counts as standing still.
			bool moving = letter.letterBehaviour.thisRigisbody2D.velocity.magnitude > 0.1f;
			foreach (Transform easterEgg in easterEggs)
			{
				if (easterEgg)
				{
					foreach (ParticleEmitter emitter in easterEgg.GetComponentsInChildren<ParticleEmitter>())
					{
						emitter.emit = moving;
					}
				}
			}
		}
	}

	public void DestroyTrailRenderer()
	{
		foreach (Transform easterEgg in easterEggs)
		{
			if (easterEgg)
			{
				Destroy(easterEgg.gameObject);
			}
		}
		easterEggs.Clear();
	}

	public void DestroyParticlesIn(float seconds)
	{
		foreach (Transform easterEgg in easterEggs)
		{
			if (easterEgg)
			{
				foreach (ParticleEmitter emitter in easterEgg.GetComponentsInChildren<ParticleEmitter>())
				{
					emitter.emit = false;
				}
				// The effect is unparented first so it is not taken along with the letter while
				// its last particles fade.
				easterEgg.parent = null;
				Destroy(easterEgg.gameObject, seconds);
			}
		}
		easterEggs.Clear();
	}

	// the letter is switched off: its effects stay in the world
	public void DeparentAllEasterEggs()
	{
		foreach (Transform easterEgg in easterEggs)
		{
			if (easterEgg)
			{
				easterEgg.parent = null;
			}
		}
	}
}
