using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A level with one empty segment for the machines' layouts.</summary>
	public static GameObject MachineLevel()
	{
		GameObject world = LevelBase(0, Vector3.zero);
		Segment(world, 0, Vector3.zero, new GameObject[0][], new GameObject[0]);
		return world;
	}

	/// <summary>A press or feed machine: group (the letters' parent) -> box -> machine (PressMachine, Animator) with its
	/// five door plates one apart, right of the hidden letters s and r (at the machine and 3 left of it).</summary>
	public static PressMachine PressMachineObject(string machineType, Vector3 position, string inputName = null)
	{
		GameObject group = new GameObject(machineType + " group");
		GameObject machine = Child(Child(group, "box"), machineType, position);
		machine.AddComponent<Animator>();
		Transform[] plates = new Transform[5];
		for (int i = 0; i < plates.Length; i++)
			plates[i] = Add<SpriteRenderer>(Child(machine, "door plate " + (i + 1), new Vector3(2f + i, 2f, 0f))).transform;
		return Add<PressMachine>(machine, p =>
		{
			p.machineType = machineType;
			p.inputName = inputName;
			p.inputNameLetters = plates;
			p.theLetterPrefabs = new[] { LetterPrefab('s'), LetterPrefab('r') };
		});
	}
}
