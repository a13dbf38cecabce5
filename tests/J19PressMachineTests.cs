/*
 * Checks press and feed machines, which each present a letter and show an input name on a row of
 * plates. Tests either build a machine level with one machine of a given type, or walk the hero
 * into chapter 0 segment 7's press machine. The shared assertion checks the presented letter's
 * clone name, visible sprite, dynamic body, no_lift description, and resting height between 0.5
 * and 1. After a pad input, the press machine's input name, plates and animator layer weights are
 * checked, along with whether the same letter object is still presented.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class J19PressMachineTests
{
	static PressMachine Start(string machineType, string inputName = null)
	{
		Player.StartFirstLevel(() => { Scenes.MachineLevel(); Scenes.PressMachineObject(machineType, new Vector3(-20f, 1f, 0f), inputName); });
		return UnityEngine.Object.FindObjectOfType<PressMachine>();
	}

	// the hero walks from the start of segment 7 into the press machine's trigger, which starts it
	static PressMachine WalkUpToThePressMachine()
	{
		Player.ResumeAt(0, 7);
		// Single picks the one press_machine among the scene's machines and throws unless there is
		// exactly one.
		PressMachine machine = UnityEngine.Object.FindObjectsOfType<PressMachine>().Single(m => m.machineType == "press_machine");
		Player.Hold(0.5f, KeyCode.RightArrow);
		// The extra 2 seconds let the machine present its letter after the trigger starts it.
		Engine.RunSeconds(2f);
		return machine;
	}

	static string Plates(PressMachine machine)
	{
		// Substring(7) drops a seven-character prefix from each plate sprite's name; ?. with ??
		// gives "_" for a plate that has no sprite.
		return string.Concat(machine.inputNameLetters.Select(p => p.GetComponent<SpriteRenderer>().sprite?.name.Substring(7) ?? "_"));
	}

	static void AssertPresents(PressMachine machine, string letter)
	{
		Transform master = machine.theLetter.GetComponent<LetterChilds>().masterLetter;
		Assert.Equal("letter_" + letter + "(Clone)", machine.theLetter.name);
		Assert.True(master.FindChild("letter_sprite").gameObject.activeSelf);
		Assert.False(master.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal("no_lift", machine.theLetter.GetComponent<LetterChilds>().triggerLetter.GetComponent<Letter>().specialDescription);
		Assert.InRange(master.position.y, 0.5f, 1f);
	}

	[Fact]
	public void J19_TheHeroWalksUpToThePressMachineWhichShowsSpaceAndPresentsItsS()
	{
		PressMachine machine = WalkUpToThePressMachine();

		Assert.Equal("space", machine.inputName);
		Assert.Equal("space", Plates(machine));
		AssertPresents(machine, "s");
		Animator animator = machine.GetComponent<Animator>();
		Assert.True(machine.theLetterIsOutOfPress);
		Assert.False(animator.GetBool("activate"));
		// With the s out, activate is off and layer 5 is at full weight.
		Assert.Equal(1f, animator.GetLayerWeight(5));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J19_OnceTheSIsOutAPadSwitchesThePlatesToRtAndTheSStaysWithThePlayer()
	{
		PressMachine machine = WalkUpToThePressMachine();
		GameObject s = machine.theLetter;
		// The two holds walk the hero on past the machine until "sun" is formed.
		Player.Hold(1.5f, KeyCode.RightArrow);
		Player.Hold(1f, KeyCode.RightArrow);
		Assert.Contains("sun", WordCraft.horizontalWordCrafts);

		// One frame of horizontal axis input at 1 sets open_close. 1.5 seconds later the plates
		// read rt, layers 1 and 2 are on and layers 3 to 5 are off, while the same s object is
		// still presented.
		Input.SetAxis("Horizontal", 1f);
		Engine.RunFrame();
		Input.ClearAxes();
		Assert.True(machine.GetComponent<Animator>().GetBool("open_close"));
		Engine.RunSeconds(1.5f);

		Assert.Equal("rt", machine.inputName);
		Assert.StartsWith("rt", Plates(machine));
		Assert.Equal(new[] { 1f, 1f, 0f, 0f, 0f }, Enumerable.Range(1, 5).Select(machine.GetComponent<Animator>().GetLayerWeight));
		Assert.Same(s, machine.theLetter);
		Assert.Contains("sun", string.Join(" ", WordCraft.horizontalWordCrafts));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J19_TheFeedMachinePresentsItsLetterAndOpensItsFirstDoorAtOnce()
	{
		// A feed machine given rt presents an r at once. After 1 second layer 1 is on and layer 2
		// is off.
		PressMachine machine = Start("feed_machine", "rt");
		Engine.RunSeconds(1f);

		Assert.StartsWith("rt", Plates(machine));
		AssertPresents(machine, "r");
		Assert.Equal(new[] { 1f, 0f }, new[] { 1, 2 }.Select(machine.GetComponent<Animator>().GetLayerWeight));
		Player.AssertNoExceptions();
	}
}
