/*
 * Checks that words such as lie, hate, doom, fear, escape and rain, once formed, take their
 * letters into a built monster or effect. The built objects are found among
 * World.destroyOnDeathAdditionalGameObjects by clone name, and the letters by their
 * LetterBehaviour. The usual order is to place the words, let them be pushed or walked into place,
 * and run the engine so the word is read. Only then are the built object's activity, the letters'
 * sprites, bodies and layers, and the segment number asserted. Timings in the hero tests add up
 * along one continuous walk.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J15TransformerTests
{
	static void StartWith(params GameObject[][] words)
	{
		Player.StartFirstLevel(() => Scenes.Segment(Scenes.LevelBase(0, Vector3.zero), 0, Vector3.zero,
			words, new[] { Scenes.Asset("door", "open", new Vector3(40f, 0f, 0f)) }));
	}

	static LetterBehaviour LetterOf(char letter)
	{
		// First throws when no letter matches. With two equal letters in the scene, the one
		// returned depends on FindObjectsOfType's order.
		return Object.FindObjectsOfType<LetterBehaviour>().First(l => l.letterScript.thisLetter == letter.ToString());
	}

	static GameObject Built(string name)
	{
		// The o && check drops entries Unity has already destroyed. "(Clone)" is the suffix
		// Instantiate adds to a prefab's name, and FirstOrDefault gives null when nothing matches.
		return World.destroyOnDeathAdditionalGameObjects.FirstOrDefault(o => o && o.name == name + "(Clone)");
	}

	/// <summary>"li" and an "e" further on; the "e" is pushed to the "i" and "lie" is read on the next tick.</summary>
	static LetterBehaviour[] SpellLie()
	{
		StartWith(Scenes.Letters("li", new Vector3(6f, 0f, 0f)), Scenes.Letters("e", new Vector3(12f, 0f, 0f)));
		LetterBehaviour[] lie = { LetterOf('l'), LetterOf('i'), LetterOf('e') };
		// The 0.2 added to LetterWidth leaves a small gap between the "i" and the "e".
		lie[2].transform.position = lie[1].transform.position + new Vector3(Scenes.LetterWidth + 0.2f, 0f, 0f);
		Engine.RunSeconds(0.4f);
		return lie;
	}

	[Fact]
	public void J15_TheHeroPushesLetterAfterLetterIntoLieHateDoomAndFearTheirMonstersFormAndHeWalksOn()
	{
		// Chapter 1 segment 0 has letters the hero pushes together by walking right. After 1
		// second the lie monster already refers to the three letters' defined positions, in the
		// order l, i, e.
		Player.ResumeAt(1, 0);
		Player.Hold(1f, KeyCode.RightArrow);
		GameObject monster = Built("Lie_Monster_WC");
		LetterBehaviour[] lie = { LetterOf('l'), LetterOf('i'), LetterOf('e') };
		Assert.Equal(monster.GetComponent<Lie>().lieAnimatedLetters, lie.Select(l => l.definedPositionTransform));
		// Three more seconds make the monster active. The letters are then hidden and kinematic,
		// so they no longer block or fall.
		Player.Hold(3f, KeyCode.RightArrow);

		Assert.True(monster.activeSelf);
		Assert.Equal("lie_monster", monster.tag);
		Assert.All(lie, l => Assert.False(l.letterSprite.activeSelf));
		Assert.All(lie, l => Assert.True(l.thisRigisbody2D.isKinematic));
		// the letters of each word are taken into its monster: nothing is left in the hero's way
		Player.Hold(3.5f, KeyCode.RightArrow);
		// The holds continue the same walk, so times add up: hate's build-up is active 7.5 seconds
		// in, and doom's and fear's by 15.5. Fear's build-up is flagged to be instantiated
		// mirrored.
		Assert.True(Built("HATE_BUILDUP").activeSelf);
		Player.Hold(8f, KeyCode.RightArrow);
		Assert.True(Built("DOOM_BUILDUP").activeSelf && Built("FEAR_BUILDUP").activeSelf);
		Assert.True(Built("FEAR_BUILDUP").GetComponentInChildren<SimpleAnimationEvents>().mirrowedInstantiation);
		Player.Hold(2f, KeyCode.RightArrow);
		// Two more seconds of walking end in segment 2.
		Assert.Equal(2, Menu.segmentNumber);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J15_ALieLetterDestroyedWhileBuildingFailsTheMonster()
	{
		LetterBehaviour[] lie = SpellLie();
		GameObject monster = Built("Lie_Monster_WC");
		GameObject spikes = new GameObject("spikes");
		spikes.tag = "spikes_death";
		// A 0.3 square trigger tagged spikes_death is placed right on the "l" of the read word.
		spikes.transform.position = lie[0].transform.position;
		Scenes.Add<BoxCollider2D>(spikes, c => { c.size = new Vector2(0.3f, 0.3f); c.isTrigger = true; });
		// the released letters, before the respawned "l" comes down beside them to build the lie again
		Engine.RunSeconds(2.6f);

		Assert.False(monster.activeSelf);
		// lie[0] == null relies on Unity's overloaded comparison, which is true for a destroyed
		// object. The "i" and "e" must be ordinary letters again: on the letter layer, dynamic,
		// and listed in segmentLetters.
		Assert.True(lie[0] == null);
		Assert.All(lie.Skip(1), l => Assert.Equal(Scenes.LetterLayer, l.gameObject.layer));
		Assert.All(lie.Skip(1), l => Assert.False(l.thisRigisbody2D.isKinematic));
		Assert.All(lie.Skip(1), l => Assert.Contains(l.letterScript.transform, WordCraft.segmentLetters));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J15_HateAndDoomBuildUpTheirMonstersDoomFacingTheHero()
	{
		// With hate at x = 4 and doom at x = 12, eight letters lie left of x = 19. The rain at x =
		// 20 falls outside that filter; it is read as a word here but builds no cloud.
		StartWith(Scenes.Letters("hate", new Vector3(4f, 0f, 0f)), Scenes.Letters("doom", new Vector3(12f, 0f, 0f)), Scenes.Letters("rain", new Vector3(20f, 0f, 0f)));
		LetterBehaviour[] letters = Object.FindObjectsOfType<LetterBehaviour>().Where(l => l.transform.position.x < 19f).ToArray();
		Assert.Equal(8, letters.Length);
		GameObject hate = Built("HATE_BUILDUP"), doom = Built("DOOM_BUILDUP");
		Engine.RunSeconds(2f);

		Assert.True(hate.activeSelf && doom.activeSelf);
		// Every hate and doom letter is moved to the origin while its build-up plays.
		Assert.All(letters, l => Assert.Equal(Vector3.zero, l.transform.position));
		// Only doom's animator and its instantiation events are mirrored; hate's are not.
		Assert.False(hate.GetComponentInChildren<Animator>().GetBool("mirrowed"));
		Assert.True(doom.GetComponentInChildren<Animator>().GetBool("mirrowed"));
		Assert.True(doom.GetComponentInChildren<SimpleAnimationEvents>().mirrowedInstantiation);
		Assert.Contains("rain", WordCraft.horizontalWordCrafts);
		Assert.Null(GameObject.Find("Rain_Cloud_CH_2(Clone)"));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J15_EscapeInChapter1Segment8FloatsItsLettersInItsContainerAndOpensTheLoophole()
	{
		// Chapter 1 segment 8 holds escape. After 1.5 seconds of walking its six letters are
		// inside the float container and the loophole's escape flag is set.
		Player.ResumeAt(1, 8);
		Player.Hold(1.5f, KeyCode.RightArrow);
		GameObject container = GameObject.Find("Escape_Float_Container(Clone)");

		Assert.Equal(6, container.GetComponentsInChildren<LetterBehaviour>().Length);
		Assert.True(GameObject.Find("loophole(Clone)").GetComponent<Animator>().GetBool("escape"));
		// Positions are captured now and compared after 5 more seconds of walking, by which time
		// the hero is in segment 9.
		Vector3[] places = container.GetComponentsInChildren<LetterBehaviour>().Select(l => l.transform.position).ToArray();
		Player.Hold(5f, KeyCode.RightArrow);
		Assert.True(GameObject.Find("loophole(Clone)").GetComponent<Animator>().GetBool("escape"));
		// the word's letters stay where it was built
		Assert.Equal(places, container.GetComponentsInChildren<LetterBehaviour>().Select(l => l.transform.position));
		Assert.Equal(9, Menu.segmentNumber);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J15_RainInItsSegmentParentsItsLettersIntoTheCloud()
	{
		// Chapter 2 segment 10 holds rain. After 1 second the cloud exists, and it is the fourth
		// ancestor of each of the four LetterChilds. Each of those is flagged not to reset on
		// death.
		Player.ResumeAt(2, 10);
		Player.Hold(1f, KeyCode.RightArrow);
		GameObject cloud = GameObject.Find("Rain_Cloud_CH_2(Clone)");

		Assert.Equal(10, Menu.segmentNumber);
		Assert.NotNull(cloud);
		Transform[] letters = Object.FindObjectsOfType<LetterChilds>().Select(l => l.transform).ToArray();
		Assert.Equal(4, letters.Length);
		Assert.All(letters, l => Assert.Same(cloud.transform, l.parent.parent.parent.parent));
		Assert.All(letters, l => Assert.False(l.GetComponent<InstantiationValuesManager>().resetOnDeath));
		Player.AssertNoExceptions();
	}
}
