/*
 * Checks that golden and white-bubble words each take a sonar from a shared pool while the word
 * stands, and give it back once the word breaks. The helpers find a word's letters and centre
 * through WordCraft's parallel lists, horizontalWordCrafts and horizontalWordsLetters, using the
 * word's index in the first. Each test breaks a word by shifting one letter's master transform 3
 * units right. It then runs the engine before checking the sonar's place and the intersection
 * queries.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J14GoldenWordsTests
{
	/// <summary>
	/// A word not on horizontalWordCrafts gives index -1, so the word must already be formed when
	/// this is called.
	/// </summary>
	static Letter LetterOf(string word, int index)
	{
		return WordCraft.horizontalWordsLetters[WordCraft.horizontalWordCrafts.IndexOf(word)][index];
	}

	/// <summary>
	/// Uses the same index as LetterOf, passed to WordCenter.
	/// </summary>
	static Vector2 CentreOf(string word)
	{
		return WordCraft.WordCenter(WordCraft.horizontalWordCrafts.IndexOf(word));
	}

	/// <summary>
	/// Each argument is one word's letter objects; the segment also gets an open door asset at x =
	/// 40.
	/// </summary>
	static void StartWith(params GameObject[][] words)
	{
		Player.StartFirstLevel(() => Scenes.Segment(Scenes.LevelBase(0, Vector3.zero), 0, Vector3.zero,
			words, new[] { Scenes.Asset("door", "open", new Vector3(40f, 0f, 0f)) }));
	}

	[Fact]
	public void J14_TheGoldenWordLightsAPooledSonarUntilItBreaks()
	{
		// Chapter 0 segment 2 starts with "sun" formed, so its sonar is already lit on the first
		// check.
		Player.ResumeAt(0, 2);
		Vector2 centre = CentreOf("sun");
		Transform sonar = LetterOf("sun", 0).goldenSonar;
		CircleCollider2D light = sonar.GetComponentInChildren<CircleCollider2D>();
		Assert.Equal("Golden_Sonars", sonar.parent.name);
		// The sonar sits on the word's centre, compared to 3 decimal places.
		Assert.Equal(0f, Vector2.Distance(centre, sonar.position), 3);
		Assert.True(sonar.GetComponent<Animator>().GetBool("activate"));
		// Exactly one enabled collider is expected across the pool, and it must be this sonar's
		// light.
		Assert.Equal(new[] { light }, WordCraft.goldenSonarColliders.Where(c => c.enabled));
		Assert.True(WordCraft.GoldenLightIntersectsWithPoint(centre));

		// Shifting the last letter splits "sun". After half a second the light is off but the
		// sonar has not yet reached the inactive position; it gets there within 2 more seconds.
		LetterOf("sun", 2).masterTransform.position += new Vector3(3f, 0f, 0f);
		Engine.RunSeconds(0.5f);
		Assert.False(light.enabled);
		Assert.False(WordCraft.GoldenLightIntersectsWithPoint(centre));
		Assert.NotEqual(World.inactiveSonarPositions, sonar.position);
		Engine.RunSeconds(2f);

		Assert.Equal(World.inactiveSonarPositions, sonar.position);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J14_AWhiteBubbleWordSwitchesItsBubbleOnAndOff()
	{
		// While the word stands, a box 2 units right of its centre lies inside the white bubble.
		StartWith(Scenes.Letters("bubble", new Vector3(4f, 0f, 0f)));
		Transform sonar = LetterOf("bubble", 0).whiteBubbleSonar;
		BoxCollider2D box = new GameObject("box").AddComponent<BoxCollider2D>();
		box.transform.position = CentreOf("bubble") + new Vector2(2f, 0f);
		Assert.Equal("WhiteBubble_Sonars", sonar.parent.name);
		Assert.True(WordCraft.WhiteBubblesIntersectWithCollider(box));

		// Letter 5 is the last of "bubble". The 2.5 seconds cover both the bubble switching off
		// and the sonar's return.
		LetterOf("bubble", 5).masterTransform.position += new Vector3(3f, 0f, 0f);
		Engine.RunSeconds(2.5f);

		Assert.False(WordCraft.WhiteBubblesIntersectWithCollider(box));
		Assert.Equal(World.inactiveSonarPositions, sonar.position);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J14_EachGoldenWordTakesItsOwnSonarAndTheQueriesSeeOnlyTheLights()
	{
		// The two golden words sit 20 units apart. Far to their left, at x = -30, is a radius-2
		// circle carrying OtherGoldenSonar, and the box sits 3 units above the centre of "glow".
		StartWith(Scenes.Letters("sun", new Vector3(4f, 0f, 0f)), Scenes.Letters("glow", new Vector3(24f, 0f, 0f)));
		GameObject other = new GameObject("other golden light");
		other.transform.position = new Vector3(-30f, 0f, 0f);
		Scenes.Add<CircleCollider2D>(other, c => c.radius = 2f);
		other.AddComponent<OtherGoldenSonar>();
		BoxCollider2D box = new GameObject("box").AddComponent<BoxCollider2D>();
		box.transform.position = CentreOf("glow") + new Vector2(0f, 3f);
		Engine.RunFrame();

		// Each word holds a different sonar, so two pool colliders are enabled.
		Assert.NotSame(LetterOf("sun", 0).goldenSonar, LetterOf("glow", 0).goldenSonar);
		Assert.Equal(2, WordCraft.goldenSonarColliders.Count(c => c.enabled));
		Assert.True(WordCraft.GoldenLightIntersectsWithPoint(CentreOf("sun")));
		Assert.True(WordCraft.GoldenLightIntersectsWithCollider(box));
		// (15, 1) lies between the two words and outside both lights. (-30, 0) is inside the other
		// light, yet GoldenLightIntersectsWithPoint ignores it, and OtherGoldenLightIntersects in
		// turn ignores the word sonars.
		Assert.False(WordCraft.GoldenLightIntersectsWithPoint(new Vector2(15f, 1f)));
		Assert.False(WordCraft.GoldenLightIntersectsWithPoint(new Vector2(-30f, 0f)));
		Assert.True(WordCraft.OtherGoldenLightIntersects(new Vector2(-30f, 1f)));
		Assert.False(WordCraft.OtherGoldenLightIntersects(CentreOf("sun")));
	}
}
