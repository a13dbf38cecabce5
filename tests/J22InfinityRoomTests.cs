using UnityEngine;
using Xunit;

public class J22InfinityRoomTests
{
	static PortalTriggers room;

	static Transform Portal(int index) { return room.triggerList[index].transform; }

	// walks until the hero is beamed back the other way
	static void WalkToThePortal(KeyCode key)
	{
		Input.SetKeys(key);
		float x = World.hero.transform.position.x;
		// Each pass compares the position after a frame with the one before it. A walk never moves
		// 5 in one frame, so the loop ends on the frame the hero is beamed.
		while (Mathf.Abs(World.hero.transform.position.x - x) < 5f)
		{
			x = World.hero.transform.position.x;
			Engine.RunFrame();
		}
		Input.SetKeys();
	}

	[Fact]
	public void J22_ThePortalsWrapTheHeroAndTheLetterHePushesToTheOtherSide()
	{
		Player.ResumeAt(1, 6);
		room = UnityEngine.Object.FindObjectOfType<PortalTriggers>();
		Player.Hold(2.6f, KeyCode.RightArrow);
		// The portals stand 24 × 1920 / 1080 ≈ 42.67 either side of the room's centre at x 260, so
		// near x 217.33 and x 302.67.
		float half = 24f * 1920f / 1080f;
		Assert.Equal(new[] { 260f - half, 260f + half }, new[] { Portal(3).position.x, Portal(4).position.x });
		Assert.True(room.GetComponent<Animator>().GetBool("camera_centered"));

		// walking left into the left portal: run out, beamed in from beyond the right one, let go inside
		WalkToThePortal(KeyCode.LeftArrow);
		// Right after the beam he stands just beyond the right portal, no more than 2.5 past it.
		Assert.InRange(World.hero.transform.position.x, Portal(4).position.x, Portal(4).position.x + 2.5f);
		Player.Wait(1f);
		Assert.InRange(World.hero.transform.position.x, Portal(4).position.x - 3f, Portal(4).position.x - 1f);
		Assert.False(World.hero.GetComponent<HeroController>().forceRunning);

		WalkToThePortal(KeyCode.RightArrow);
		Player.Wait(1f);
		Assert.InRange(World.hero.transform.position.x, Portal(3).position.x + 1f, Portal(3).position.x + 3f);

		// jumping into the fall trigger hanging in the room brings him down from above its centre
		Input.SetKeys(KeyCode.RightArrow);
		// The run-up stops at x 250.5 so that the 0.3 s jump carries him into the fall trigger,
		// near x 260.
		while (World.hero.transform.position.x < 250.5f)
			Engine.RunFrame();
		Player.Hold(0.3f, KeyCode.RightArrow, KeyCode.UpArrow);
		Assert.InRange(World.hero.transform.position.x, 259.5f, 261.5f);
		Assert.True(World.hero.transform.position.y > 2f);
		Player.Wait(1f);

		// the "o" pushed into the right portal comes out of the left one with the hero
		Transform letter = UnityEngine.Object.FindObjectOfType<LetterBehaviour>().transform;
		WalkToThePortal(KeyCode.RightArrow);
		Assert.InRange(World.hero.transform.position.x, Portal(3).position.x - 2.5f, Portal(3).position.x);
		Assert.InRange(letter.position.x - World.hero.transform.position.x, 0f, 2f);

		// the loop has reached segment 7: restarting it puts the hero past the room
		Assert.Equal(7, Menu.segmentNumber);
		Player.Press(KeyCode.Escape);
		Player.Pick("RESTART");
		Player.Wait(3f);
		// The precision is 0 decimal places, so x only has to round to 280.
		Assert.Equal(280f, World.hero.transform.position.x, 0);
		Player.Hold(5f, KeyCode.RightArrow);
		// Five seconds to the right reach the next segment's trigger.
		Assert.Equal(8, Menu.segmentNumber);
		Player.AssertNoExceptions();
	}
}
