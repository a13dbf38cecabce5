using System;
using UnityEngine;
using Xunit;

public class J10HeroTests
{
	/// <summary>A level with the hero at x 0 and the given letters; returns the hero.</summary>
	static HeroController StartWith(params GameObject[][] letters)
	{
		Player.StartFirstLevel(() => Scenes.Segment(Scenes.LevelBase(0, Vector3.zero), 0, Vector3.zero, letters,
			new[] { Scenes.Asset("door", "open", new Vector3(40f, 0f, 0f)) }));
		return World.myHeroController;
	}

	/// <summary>An event of the hero's animation clips, on the child with the Animator.</summary>
	static void Event(string name, object argument = null)
	{
		Engine.AnimationEvent(World.myHeroController.animator.gameObject, name, argument);
	}

	static Transform Letter(int index)
	{
		return World.Instance.spawnObjects[index].transform.GetChild(0);
	}

	static void Lift()
	{
		Player.Press(KeyCode.UpArrow);
		Event("LiftLetter");
		Event("Lifted");
		Engine.RunFrame();
	}

	[Fact]
	public void J10_TheHeroJumpsPushesLiftsThrowsAndDropsALetter()
	{
		HeroController hero = StartWith(Scenes.Letters("a", new Vector3(2f, 0f, 0f)));
		Transform a = Letter(0);
		Player.Press(KeyCode.UpArrow);
		Engine.RunSeconds(0.2f);
		Assert.True(hero.transform.position.y > 1.5f);
		Engine.RunSeconds(1f);

		Input.SetKeys(KeyCode.RightArrow);
		Engine.RunSeconds(0.4f);
		Assert.True(hero.animator.GetBool("pushLetter"));
		Event("PushLetter");
		Engine.RunSeconds(0.5f);
		Player.Press();
		Assert.True(a.position.x > 4f);
		Lift();
		Assert.True(hero.letterLifted);
		Assert.True(a.position.y > 2.5f);
		Player.Press(KeyCode.Space);
		Assert.True(hero.animator.GetBool("throw"));
		Event("ThrowLetter");
		Event("ResetThrowAnimation");
		Engine.RunSeconds(1f);
		Assert.False(hero.letterLifted);
		Assert.True(a.position.x > hero.transform.position.x + 3f);

		Player.Hold(1.5f, KeyCode.RightArrow);
		Lift();
		Player.Press(KeyCode.DownArrow);
		Assert.True(hero.animator.GetBool("layDown"));
		Event("DropLetter");
		Engine.RunSeconds(1f);
		Assert.False(hero.letterLifted);
		Assert.Equal(Scenes.LetterHeight / 2f, a.position.y, 1);
		Assert.InRange(a.position.x - hero.transform.position.x, 0.5f, 2f);
		Player.AssertNoExceptions();
	}
}
