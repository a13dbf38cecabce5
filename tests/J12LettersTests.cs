using System.Linq;
using UnityEngine;
using Xunit;

public class J12LettersTests
{
	static LetterBehaviour LetterOf(string word, int index)
	{
		return WordCraft.horizontalWordsLetters[WordCraft.horizontalWordCrafts.IndexOf(word)][index].letterBehaviour;
	}

	[Fact]
	public void J12_ALetterKilledByATrapRespawnsFromItsPrefab()
	{
		Player.StartFirstLevel(() => Scenes.Segment(Scenes.LevelBase(0, Vector3.zero), 0, Vector3.zero,
			new[] { Scenes.Letters("open", new Vector3(4f, 0f, 0f)) }, new[] { Scenes.Asset("door", "open", new Vector3(16f, 0f, 0f)) }));
		World world = World.Instance;
		GameObject letter = world.spawnObjects[0];
		LetterBehaviour o = letter.GetComponentInChildren<LetterBehaviour>();
		Assert.True(o.letterIsGrounded);
		Assert.Equal(Scenes.LetterHeight / 2f, o.transform.position.y, 0.1f);

		GameObject trap = new GameObject("trap");
		trap.tag = "trap_death";
		trap.transform.position = o.transform.position;
		BoxCollider2D spikes = trap.AddComponent<BoxCollider2D>();
		spikes.size = new Vector2(0.3f, 0.3f);
		spikes.isTrigger = true;
		Engine.RunSeconds(0.5f);
		Object.Destroy(trap);
		Assert.True(o.letterDestroyed);
		Assert.DoesNotContain("open", WordCraft.horizontalWordCrafts);
		Assert.False(GameObject.Find("door(Clone)").GetComponent<Animator>().GetBool("open"));
		Engine.RunSeconds(2.5f);

		Assert.True(letter == null);
		LetterBehaviour respawned = world.spawnObjects[0].GetComponentInChildren<LetterBehaviour>();
		Assert.Equal("o", respawned.letterScript.thisLetter);
		Assert.True(respawned.letterIsGrounded);
		Assert.Equal(world.spawnPositions[0].position.x, respawned.transform.position.x, 0.01f);
		Engine.RunSeconds(1f);
		Assert.True(GameObject.Find("door(Clone)").GetComponent<Animator>().GetBool("open"));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J12_AThrownWordFliesOffScreen()
	{
		Player.ResumeAt(0, 2);
		LetterBehaviour[] sun = Enumerable.Range(0, 3).Select(i => LetterOf("sun", i)).ToArray();

		Engine.AnimationEvent(sun[1].gameObject, "ThrowLetterRight");
		Engine.RunSeconds(1.5f);

		Assert.DoesNotContain("sun", WordCraft.horizontalWordCrafts);
		Assert.All(sun, l => Assert.Equal(0, WordCraft.segmentLetters.Count(t => t == l.letterScript.transform)));
		Assert.All(sun, l => Assert.True(l.transform.position.x > 35f));
		Player.AssertNoExceptions();
	}
}
