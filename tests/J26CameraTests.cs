/*
 * Tests the main camera's effects from resumed chapter 0 segments: the follow group, the shake,
 * the display blur, the sting effect, and the past effect tied to the crafted word "old".
 * StartLevel resumes segment 2 and returns the MainCamera on Camera.main, which the tests use to
 * reach the image-effect components beside it.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class J26CameraTests
{
	static MainCamera StartLevel()
	{
		Player.ResumeAt(0, 2);
		return Camera.main.GetComponent<MainCamera>();
	}

	[Fact]
	public void J26_TheCameraFollowsTheHero()
	{
		StartLevel();
		Transform group = CameraFollow.thisTransform;
		Assert.Same(World.hero.transform, CameraFollow.hero);
		Player.Hold(1f, KeyCode.RightArrow);
		// After 1 s the group has moved past x 2 but still trails the hero.
		Assert.True(group.position.x > 2f && group.position.x < World.hero.transform.position.x);
		Player.Wait(1.5f);
		Assert.InRange(group.position.x - World.hero.transform.position.x, -0.05f, 0.05f);
		// Once settled 1.5 s later, the group is level with the hero on x and 2 above him on y,
		// within 0.05.
		Assert.InRange(group.position.y - World.hero.transform.position.y, 1.95f, 2.05f);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J26_AShakeSettlesBackOnThePivot()
	{
		StartLevel();
		Transform camera = Camera.main.transform;
		MainCamera.ShakeCamera(0.05f, 0.001f);
		Engine.RunFrame();
		// The shake moves the camera off its pivot on the first frame; after 1 s the local
		// position and rotation are exactly back.
		Assert.NotEqual(Vector3.zero, camera.localPosition);
		Engine.RunSeconds(1f);
		Assert.Equal(Vector3.zero, camera.localPosition);
		Assert.Equal(Quaternion.identity, camera.localRotation);
	}

	[Fact]
	public void J26_TheDisplayBlursTheCameraWhileInUseAndTheBlurRampsOut()
	{
		Player.ResumeAt(0, 6);
		MainCamera main = Camera.main.GetComponent<MainCamera>();
		MyBlur blur = main.GetComponent<MyBlur>();
		Player.Hold(0.6f, KeyCode.RightArrow);
		Player.Press(KeyCode.Return);
		Player.Wait(0.5f);
		Assert.True(HeroController.heroIsUsingDisplay);
		Assert.True(blur.enabled);
		Assert.Equal(main.targetBlurSize, blur.blurSize);

		Player.Press(KeyCode.Escape);
		// Read right after Escape, the blur is partway down from its target; 0.2 s later it is 0
		// and the component is off.
		Assert.InRange(blur.blurSize, 0.1f, 1.9f);
		Engine.RunSeconds(0.2f);
		Assert.Equal(0f, blur.blurSize);
		Assert.False(blur.enabled);
	}

	[Fact]
	public void J26_TheStingEffectTwistsTheCameraAndResets()
	{
		MainCamera main = StartLevel();
		Fisheye_C fisheye = main.GetComponent<Fisheye_C>();
		Transform pivot = main.transform.parent;
		main.StartStingEffect();
		Engine.RunSeconds(1f);
		Assert.True(MainCamera.FearEffectActive());
		Assert.True(World.myHeroController.stinging);
		// After 1 s the fisheye strength exceeds 0.3 and the pivot has a z roll; ResetStingEffect
		// must clear every part within one frame.
		Assert.True(fisheye.enabled && fisheye.strengthY > 0.3f);
		Assert.NotEqual(0f, pivot.localEulerAngles.z);

		main.ResetStingEffect();
		Engine.RunFrame();
		Assert.False(MainCamera.FearEffectActive());
		Assert.False(fisheye.enabled);
		Assert.Equal(0f, fisheye.strengthY);
		Assert.Equal(Vector3.zero, pivot.localEulerAngles);
		Assert.Equal(Vector3.zero, main.transform.localPosition);
	}

	[Fact]
	public void J26_TheWordOldTurnsThePastEffectOnAndBreakingItOff()
	{
		MainCamera main = StartLevel();
		NoiseEffect noise = main.GetComponent<NoiseEffect>();
		ColorCorrection colors = main.GetComponent<ColorCorrection>();
		Assert.Contains("old", WordCraft.horizontalWordCrafts);
		Assert.True(noise.enabled && colors.enabled);

		// Shifting the second letter of "old" 3 units to the right breaks the word, and within 0.5
		// s noise and colour correction must turn off.
		WordCraft.horizontalWordsLetters[WordCraft.horizontalWordCrafts.IndexOf("old")][1].masterTransform.position += new Vector3(3f, 0f, 0f);
		Engine.RunSeconds(0.5f);
		Assert.False(noise.enabled);
		Assert.False(colors.enabled);
		Player.AssertNoExceptions();
	}
}
