using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class J22InfinityRoomTests
{
	static PortalTriggers room;

	static void StartInRoom(params GameObject[][] letters)
	{
		Player.StartFirstLevel(() =>
		{
			Scenes.Segment(Scenes.LevelBase(0, Vector3.zero), 0, Vector3.zero, letters, new GameObject[0]);
			room = Scenes.InfinityRoom(new Vector3(2f, 0f, 0f), new Vector3(-20f, 6f, 0f));
		});
	}

	static Transform Portal(int index) { return room.triggerList[index].transform; }

	[Fact]
	public void J22_ThePortalsWrapTheHeroAndALetterToTheOtherSide()
	{
		StartInRoom(Scenes.Letters("a", new Vector3(20f, 0f, 0f)));
		Player.Hold(0.5f, KeyCode.RightArrow);
		float half = 24f * 1920f / 1080f;
		Assert.Equal(new[] { 2f - half, 2f + half }, new[] { Portal(3).position.x, Portal(4).position.x });
		Assert.True(room.GetComponent<Animator>().GetBool("camera_centered"));

		// walking left into the left portal: run out, beamed in from beyond the right one, let go inside
		Input.SetKeys(KeyCode.LeftArrow);
		float x = World.hero.transform.position.x;
		while (World.hero.transform.position.x <= x + 1f)
		{
			x = World.hero.transform.position.x;
			Engine.RunFrame();
		}
		Input.SetKeys();
		Assert.InRange(World.hero.transform.position.x, Portal(4).position.x, Portal(4).position.x + 2.5f);
		Player.Wait(1f);
		Assert.InRange(World.hero.transform.position.x, Portal(4).position.x - 3f, Portal(4).position.x - 1f);
		Assert.False(World.hero.GetComponent<HeroController>().forceRunning);

		// a letter falling in beyond the right portal comes out of the left one, thrown inwards
		Transform letter = UnityEngine.Object.FindObjectOfType<LetterBehaviour>().transform;
		letter.position = Portal(4).position + new Vector3(0.6f, 3f, 0f);
		Engine.RunFrame();
		Assert.InRange(letter.position.x, Portal(3).position.x, Portal(3).position.x + 0.5f);
		Assert.Equal(10f, letter.GetComponent<Rigidbody2D>().velocity.x);
		Player.AssertNoExceptions();
	}
}
