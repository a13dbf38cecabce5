using System;
using System.Globalization;
using System.Linq;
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
	/// five door plates one apart, right of the hidden letters s and r (at the machine and 3 left of it). Its clips: the
	/// bool "activate" activates it, opens the other doors, lets the letter out of the press and ends; each trigger
	/// "open_N" shows the letter of door N, "open_close" changes all five doors and resets itself. The press machine is
	/// started by the hero (or a letter) walking into its trigger 4 left of it on the ground below, which switches
	/// "activate" on.</summary>
	public static PressMachine PressMachineObject(string machineType, Vector3 position, string inputName = null)
	{
		GameObject group = new GameObject(machineType + " group");
		GameObject machine = Child(Child(group, "box"), machineType, position);
		machine.AddComponent<Animator>();
		string[] doors = Enumerable.Range(1, 5).Select(i => (0.2f * i).ToString(CultureInfo.InvariantCulture) + " ChangeDoorLetters " + i).ToArray();
		Add<AnimationClips>(machine, a => a.clips = new[]
		{
			AnimationClips.On("activate", false, 0f, "0.5 ActivatePressMachine", "1 OpenRead", "1.5 PressMachine.theLetterIsOutOfPress True", "2 CloseLetterDoor"),
			AnimationClips.On("open_close", false, 0f, doors.Concat(new[] { "1.2 ResetOpenCloseBools" }).ToArray()),
		}.Concat(doors.Select((door, i) => AnimationClips.On("open_" + (i + 1), true, 0f, door))).ToArray());
		if (machineType == "press_machine")
		{
			Add<BoxCollider2D>(machine, c => { c.size = new Vector2(1f, 4f); c.offset = new Vector2(-4f, 2f - position.y); c.isTrigger = true; });
			Add<TriggerAnimation_WithTrigger>(machine, t =>
			{
				t.dictionaryType = AdditionalObjectsToTrigger.dictionaryTypes.SIMPLE;
				t.parfametertype = TriggerAnimation.parameterTypes.BOOLEAN;
				t.animatorParameterName = "activate";
				t.booleanCondition = true;
			});
		}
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

	/// <summary>Two press walls (tag "wall_press", ground layer, 1 wide, 4 high or lower, kinematic) standing on the
	/// ground with their inner faces the gap apart around the centre's x, children of the SolidWalls trigger that spans
	/// them. With a period, each wall's looping clip moves it (keys of its x every 0.05 s): the walls stand open for the
	/// first and the last quarter, close until they meet at the half and open again.</summary>
	public static SolidWalls PressWalls(Vector3 centre, float gap, float height = 4f, float period = 0f)
	{
		GameObject go = new GameObject("press walls");
		go.transform.position = centre + new Vector3(0f, 2f, 0f);
		Add<BoxCollider2D>(go, c => { c.size = new Vector2(gap + 2f, 4f); c.isTrigger = true; });
		foreach (int side in new[] { -1, 1 })
		{
			GameObject wall = Child(go, side < 0 ? "left wall" : "right wall", new Vector3(side * (gap / 2f + 0.5f), height / 2f - 2f, 0f));
			wall.tag = "wall_press";
			wall.layer = GroundLayer;
			Add<Rigidbody2D>(wall, r => r.isKinematic = true);
			Add<BoxCollider2D>(wall, c => c.size = new Vector2(1f, height));
			if (period > 0f)
			{
				wall.AddComponent<Animator>();
				Add<AnimationClips>(wall, a => a.clips = new[] { AnimationClips.On(null, false, period, Enumerable.Range(0, (int)Math.Round(period / 0.05f)).Select(k =>
				{
					float closed = Mathf.Max(0f, 1f - Mathf.Abs(4f * k * 0.05f / period - 2f));
					return (k * 0.05f).ToString(CultureInfo.InvariantCulture) + " m_LocalPosition.x " + (side * (gap / 2f * (1f - closed) + 0.5f)).ToString(CultureInfo.InvariantCulture);
				}).ToArray()) });
			}
		}
		return go.AddComponent<SolidWalls>();
	}

	/// <summary>An activation trigger prefab at a place: a trigger 1 wide and 4 high standing on the ground, tagged
	/// "activation_trigger", with its configuration components (added first) and the trigger class T.</summary>
	public static GameObject ActivationTriggerPrefab<T>(Vector3 position, Action<T> setup, Action<GameObject> configuration = null) where T : ActivationTrigger
	{
		GameObject prefab = Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.tag = "activation_trigger";
			Add<BoxCollider2D>(go, c => { c.size = new Vector2(1f, 4f); c.offset = new Vector2(0f, 2f); c.isTrigger = true; });
			configuration?.Invoke(go);
			Add(go, setup);
			return go;
		});
		prefab.transform.position = position;
		return prefab;
	}

	/// <summary>A spawned asset prefab: the asset class T and an AudioSource with a clip on the root, its Animator on the child
	/// "animation".</summary>
	public static GameObject AnimatedAsset<T>(string name, Vector3 position) where T : Component
	{
		GameObject prefab = Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject(name);
			Child(go, "animation").AddComponent<Animator>();
			Add<AudioSource>(go, a => a.clip = new AudioClip(name));
			go.AddComponent<T>();
			return go;
		});
		prefab.transform.position = position;
		return prefab;
	}

	/// <summary>A spawned prefab for the named animation triggers: an Animator on the root, beside what setup adds.</summary>
	public static GameObject AnimatedPrefab(string name, Vector3 position, Action<GameObject> setup)
	{
		return PrefabAt(position, () =>
		{
			GameObject go = new GameObject(name);
			go.AddComponent<Animator>();
			setup(go);
			return go;
		});
	}

	/// <summary>The infinity room around its centre: the room's Animator, its "loop" asset, Ikarus, the respawn point
	/// 5 above the centre and its triggers (2 wide, 4 high on the ground; the portals 1 wide, outward of their place, so that
	/// the hero let go inside does not touch them; PortalTriggers 0-4): "enable_loop" at the centre
	/// (child 0 the centre, turning the camera on it), "fall" and "fall Red" at the fall place and 3 right of it, the
	/// left ("run_left") and right ("run_right") portals, which enable_loop moves to the screen's edges.</summary>
	public static PortalTriggers InfinityRoom(Vector3 centre, Vector3 fall)
	{
		GameObject room = new GameObject("infinity room");
		room.transform.position = centre;
		Animator roomAnimator = room.AddComponent<Animator>();
		GameObject loop = Child(room, "loop");
		Animator loopAnimator = loop.AddComponent<Animator>();
		Assets loopAsset = Add<Assets>(loop, a => { a.wordCraftWords.Add("loop"); a.myAnimator = loopAnimator; });
		Animator ikarus = Child(room, "ikarus").AddComponent<Animator>();
		Transform respawn = Child(room, "respawn point", new Vector3(0f, 5f, 0f)).transform;
		PortalTriggers portals = room.AddComponent<PortalTriggers>();
		string[] types = { "enable_loop", "fall", "fall", "run_left", "run_right" };
		string[] names = { "enable loop", "fall", "fall Red", "left portal", "right portal" };
		Vector3[] places = { centre, fall, fall + new Vector3(3f, 0f, 0f), centre - new Vector3(10f, 0f, 0f), centre + new Vector3(10f, 0f, 0f) };
		portals.triggerList = new GameObject[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			GameObject trigger = Child(room, names[i]);
			trigger.transform.position = places[i];
			float outward = i == 3 ? -0.5f : i == 4 ? 0.5f : 0f;
			Add<BoxCollider2D>(trigger, c => { c.size = new Vector2(outward == 0f ? 2f : 1f, 4f); c.offset = new Vector2(outward, 2f); c.isTrigger = true; });
			string type = types[i];
			Add<InfinityRoomTriggers>(trigger, t =>
			{
				t.triggerType = type;
				t.portalTriggers = portals;
				t.respawnPoint = respawn;
				t.infinityAnimator = roomAnimator;
				t.infinityAsset = loopAsset;
				t.ikarusAnimator = ikarus;
			});
			portals.triggerList[i] = trigger;
		}
		Child(portals.triggerList[0], "centre");
		Add<ChangeCameraFocus>(portals.triggerList[0], f => f.focus = portals.triggerList[0].transform.GetChild(0));
		return portals;
	}
}
