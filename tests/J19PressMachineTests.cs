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

	static void ActivateAndOpenDoors(PressMachine machine)
	{
		Engine.AnimationEvent(machine.gameObject, "ActivatePressMachine");
		for (int door = 1; door <= 5; door++)
			Engine.AnimationEvent(machine.gameObject, "ChangeDoorLetters", door);
		Engine.RunSeconds(1f);
	}

	static string Plates(PressMachine machine)
	{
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
	public void J19_ThePressMachineShowsSpaceForTheKeyboardAndPresentsItsS()
	{
		PressMachine machine = Start("press_machine");
		Player.Hold(0.2f, KeyCode.A);
		Player.Press(KeyCode.Space);
		ActivateAndOpenDoors(machine);

		Assert.Equal("space", machine.inputName);
		Assert.Equal("space", Plates(machine));
		AssertPresents(machine, "s");
		Animator animator = machine.GetComponent<Animator>();
		Assert.True(animator.GetBool("activate") && animator.GetBool("open_5"));
		Assert.Equal(1f, animator.GetLayerWeight(5));
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J19_WithoutAKeyTheMachineKeepsItsNameAPadThenSwitchesItToRtAndItsR()
	{
		PressMachine machine = Start("press_machine", "space");
		ActivateAndOpenDoors(machine);
		Assert.Equal("space", Plates(machine));
		AssertPresents(machine, "s");
		GameObject s = machine.theLetter;

		Input.SetAxis("Horizontal", 1f);
		Engine.RunFrame();
		Input.ClearAxes();
		Assert.True(machine.GetComponent<Animator>().GetBool("open_close"));
		for (int door = 1; door <= 5; door++)
			Engine.AnimationEvent(machine.gameObject, "ChangeDoorLetters", door);
		Engine.RunSeconds(1f);

		Assert.Equal("rt", machine.inputName);
		Assert.StartsWith("rt", Plates(machine));
		Assert.Equal(new[] { 1f, 1f, 0f, 0f, 0f }, Enumerable.Range(1, 5).Select(machine.GetComponent<Animator>().GetLayerWeight));
		AssertPresents(machine, "r");
		Assert.False(s.GetComponent<LetterChilds>().masterLetter.FindChild("letter_sprite").gameObject.activeSelf);
		Player.AssertNoExceptions();
	}

	[Fact]
	public void J19_TheFeedMachinePresentsItsLetterAndOpensItsFirstDoorAtOnce()
	{
		PressMachine machine = Start("feed_machine", "rt");
		Engine.AnimationEvent(machine.gameObject, "ChangeDoorLetters", 1);
		Engine.RunSeconds(1f);

		Assert.StartsWith("rt", Plates(machine));
		AssertPresents(machine, "r");
		Assert.True(machine.GetComponent<Animator>().GetBool("open_1"));
		Assert.False(machine.GetComponent<Animator>().GetBool("open_2"));
		Player.AssertNoExceptions();
	}
}
