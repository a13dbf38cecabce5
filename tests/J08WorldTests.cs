/*
 * Takes World through a death and through a bare scene start. The first test walks the hero onto
 * spikes and follows the fade, the hero and letter respawn, and the ambient audio reset. The
 * second loads level scene 1 directly and expects to end in scene 0 with a menu and no world.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class J08WorldTests
{
	[Fact]
	public void J08_HeroDiesOnTheSpikesTheScreenFadesAndTheSegmentStartsAgain()
	{
		Player.ResumeAt(0, 4);
		World world = World.Instance;
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, world.spawnObjects.Count(o => o != null));
		Assert.Equal(new Vector3(Scenes.SegmentX(0, 4), 0f, 0f), World.hero.transform.position);
		Assert.Equal(0, SaveGameWrapper.getInstance().GetInt("chapter"));
		GameObject firstHero = World.hero;
		GameObject letter = world.spawnObjects[0];
		// With resetAmbientAudio set and a prefab given, the restart must replace ambientAudio
		// with a fresh "(Clone)" of that prefab.
		world.resetAmbientAudio = true;
		world.ambientAudioPrefab = new GameObject("ambient");
		world.ambientAudio = new GameObject("ambient playing");
		Player.Hold(1f, KeyCode.RightArrow);
		Assert.Equal(0, World.myHeroController.animator.GetInteger("death_index"));

		Engine.RunSeconds(2f);
		// Two seconds in, the fade is only part done: alpha is between 0.4 and 1, drawn with the
		// "black" texture.
		Assert.True(world.guiColor.a > 0.4f && world.guiColor.a < 1f);
		Assert.Contains(GUI.drawings, d => d.text == "black");
		Engine.RunSeconds(1f);

		Assert.True(firstHero == null);
		Assert.NotNull(World.hero);
		Assert.Equal(World.staticStartPoint.position, World.hero.transform.position);
		Assert.True(letter == null);
		Assert.Same(GameObject.Find("ambient(Clone)"), world.ambientAudio);
		Assert.Equal(world.spawnPositions[0].position, world.spawnObjects[0].transform.position);
		Engine.RunSeconds(2.5f);
		Assert.Equal(0f, world.guiColor.a);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J08_ALevelStartedWithoutMenuBringsItsOwnAndGoesToTheMainMenu()
	{
		Play.NewStart();
		Scenes.Register();
		Engine.LoadScene(1);
		Engine.RunSeconds(1f);

		Player.AssertNoExceptions();
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains(GameObject.FindGameObjectsWithTag("menu"), m => m.name == "Menu(Clone)");
		Assert.Null(GameObject.FindWithTag("world"));
	}
}
