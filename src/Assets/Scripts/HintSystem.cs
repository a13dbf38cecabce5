/*
 * Each frame, while the system is enabled, unpaused and has a hero, counts how long the hero stays
 * in the same hint rectangle. After hintDelay seconds it shows the offer text at full alpha.
 * Leaving or changing area resets the count and hides the text through alpha 0. A hero is tracked
 * only after OnInstantiateHero. SwitchHintPhases(false) shows the area's hint, and the SHOW_HINT
 * phase then stops Update from rewriting the offer text.
 */
using UnityEngine;
using UnityEngine.UI;

// In-level hints ("words of wisdom"): when the hero stays in a hint area for hintDelay seconds the
// offer shows up; the hint menu reveals the area's hint. Scrambler, display and pause suspend it.
public class HintSystem : MonoBehaviour
{
	public static HintSystem Instance;

	public Rect[] hintAreas;
	/// <summary>
	/// Indexed like hintAreas: hints[i] belongs to hintAreas[i].
	/// </summary>
	public string[] hints;
	public string askForHintText = "Need a hint?";
	public float hintDelay = 60f;
	public Text wordsOfWisdom;
	public Animator[] animators;

	private enum HintPhases { ASK_FOR_HINT, SHOW_HINT };
	private HintPhases hintPhase;
	private Transform hero;
	private bool hintSystemEnabled;
	private bool paused;
	private float timeInArea;
	private int areaIndex;

	void Awake()
	{
		Instance = this;
		hintSystemEnabled = true;
		areaIndex = -1;
		hintPhase = HintPhases.ASK_FOR_HINT;
	}

	void Update()
	{
		if (!hintSystemEnabled || paused || !hero)
		{
			return;
		}
		int lastArea = areaIndex;
		// HeroIsInHintArea overwrites areaIndex, so comparing it with the previous frame detects
		// an area change. Moving from area 0 to area 1 resets the timer once, and counting resumes
		// in the next frame.
		if (HeroIsInHintArea() && areaIndex == lastArea)
		{
			timeInArea += Time.deltaTime;
			if (timeInArea >= hintDelay && hintPhase == HintPhases.ASK_FOR_HINT)
			{
				SetWordsOfWisdom(askForHintText);
				ShowWordsOfWisdom(1f);
			}
		}
		else
		{
			timeInArea = 0f;
			HintPhaseAsAskForHint();
			ShowWordsOfWisdom(0f);
		}
	}

	public void OnInstantiateHero()
	{
		// A missing World.hero leaves hero null, which keeps Update idle.
		hero = World.hero ? World.hero.transform : null;
		timeInArea = 0f;
		HintPhaseAsAskForHint();
	}

	public void DisableHintSystem()
	{
		hintSystemEnabled = false;
		ShowWordsOfWisdom(0f);
	}

	public void EnableHintSystem()
	{
		hintSystemEnabled = true;
	}

	public void StartPause()
	{
		paused = true;
	}

	public void EndPause()
	{
		paused = false;
	}

	public bool HeroIsInHintArea()
	{
		// Rectangles are tested in order, so where areas overlap the first match wins.
		areaIndex = -1;
		if (hero && hintAreas != null)
		{
			for (int i = 0; i < hintAreas.Length; i++)
			{
				if (hintAreas[i].Contains(new Vector2(hero.position.x, hero.position.y)))
				{
					areaIndex = i;
					break;
				}
			}
		}
		return areaIndex != -1;
	}

	// false: reveal the hint of the hero's area; true: back to offering it
	public void SwitchHintPhases(bool askForHint)
	{
		// Without a current area there is no hint to show, so the offer text comes back.
		if (askForHint || areaIndex == -1)
		{
			HintPhaseAsAskForHint();
			SetWordsOfWisdom(askForHintText);
		}
		else
		{
			hintPhase = HintPhases.SHOW_HINT;
			SetWordsOfWisdom(hints[areaIndex]);
		}
	}

	public void HintPhaseAsAskForHint()
	{
		hintPhase = HintPhases.ASK_FOR_HINT;
	}

	public void DisableAnimators()
	{
		if (animators != null)
		{
			foreach (Animator animator in animators)
			{
				animator.enabled = false;
			}
		}
	}

	public void SetWordsOfWisdom(string text)
	{
		if (wordsOfWisdom)
		{
			wordsOfWisdom.text = text;
		}
	}

	public void ShowWordsOfWisdom(float alpha)
	{
		if (wordsOfWisdom)
		{
			Color color = wordsOfWisdom.color;
			color.a = alpha;
			wordsOfWisdom.color = color;
		}
	}
}
