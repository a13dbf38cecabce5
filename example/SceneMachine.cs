using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A use machine (or spawnsor) standing on the ground at its position and, spawned right after it, the
	/// activation trigger that configures it with its allowed words at its Start: as a group of a segment's prefabs.</summary>
	public static GameObject[] UseMachineObjects(UseMachine.MachineType type, string allowedWords, Vector3 position, int selectionCount = 4)
	{
		GameObject machine = Engine.BuildPrefab(() => UseMachineObject(type, selectionCount));
		machine.transform.position = position;
		GameObject trigger = Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject("use machine configuration");
			Add<ActivationTrigger>(go, t => { t.assetType = ActivationTrigger.AssetType.UseMachine; t.justConfiguration = true; });
			Add<UseMachineConfiguration>(go, c => { c.allowedWords = allowedWords; c.activeAtStart = true; });
			return go;
		});
		trigger.transform.position = position;
		return new[] { machine, trigger };
	}

	/// <summary>The machine: UseMachine, its Animator, two audio sources (0 start/stop, 1 the belt), the letter exit,
	/// 13 sign letters; child "display" (Display, Touch, its sound, gamepad sprite Animator, trigger 4 wide in front
	/// of the machine) and child "queue plates" (8 plates, each with its letter sprite).</summary>
	static GameObject UseMachineObject(UseMachine.MachineType type, int selectionCount)
	{
		GameObject go = new GameObject(type.ToString());
		go.AddComponent<Animator>();
		for (int i = 0; i < 2; i++)
			go.AddComponent<AudioSource>();
		Add<Audio>(go, a => { a.audioClips = Clips("machine", 4); a.volumes = new[] { 1f, 1f, 1f, 1f }; });
		GameObject exit = Child(go, "letter exit", new Vector3(2f, LetterHeight / 2f, 0f));
		GameObject signs = Child(go, "sign letters", new Vector3(0f, 4f, 0f));
		for (int i = 0; i < 13; i++)
			Child(Child(signs, "sign " + i), "sprite").AddComponent<SpriteRenderer>();

		GameObject display = Child(go, "display", new Vector3(-3f, 1f, 0f));
		display.AddComponent<Touch>();
		display.AddComponent<AudioSource>();
		Audio sound = Add<Audio>(display, a => { a.audioClips = Clips("display", 5); a.volumes = new[] { 1f, 1f, 1f, 1f, 1f }; });
		Add<BoxCollider2D>(display, c => { c.size = new Vector2(4f, 2f); c.isTrigger = true; });
		Animator gamePad = Child(display, "gamepad display").AddComponent<Animator>();
		Add<Display>(display, d =>
		{
			d.audioScript = sound;
			d.gamePadAnimator = gamePad;
			d.platePrefabs = new[] { PlatePrefab("letter plate"), PlatePrefab("queue plate") };
		});

		GameObject plates = Child(go, "queue plates", new Vector3(0f, 3f, 0f));
		for (int i = 0; i < 8; i++)
			Child(Child(plates, "plate " + i), "letter").AddComponent<SpriteRenderer>();
		plates.AddComponent<UseMachineQueuePlatesManager>();

		Add<UseMachine>(go, m =>
		{
			m.machineType = type;
			m.letterSelectionCount = selectionCount;
			m.letterInstantiationPosition = exit.transform;
			m.signLettersParent = signs.transform;
			// the inspector's lists
			m.instantiationStrings = new List<string>();
			m.originalInstantiationStrings = new string[0];
			m.instantiatedLetterBehaviourScripts = new List<LetterBehaviour>();
			m.leverScripts = new Lever[0];
			m.teleportPositions = new Transform[0];
		});
		return go;
	}

	static GameObject PlatePrefab(string name)
	{
		return Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject(name);
			go.AddComponent<SpriteRenderer>();
			return go;
		});
	}

	static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips[i] = new AudioClip(name + " " + i);
		return clips;
	}

	/// <summary>The Georgia letters of the machines' signs and queue plates.</summary>
	static void RegisterMachineAssets()
	{
		for (char c = 'a'; c <= 'z'; c++)
			Resources.Register("Sprites/letterset/letterset_Georgia_" + c, new Sprite("letterset_Georgia_" + c));
	}
}
