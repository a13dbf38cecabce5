using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A prefab built and placed where it spawns.</summary>
	static GameObject PrefabAt(Vector3 position, Func<GameObject> build)
	{
		GameObject prefab = Engine.BuildPrefab(build);
		prefab.transform.position = position;
		return prefab;
	}

	/// <summary>A rope hanging from the object's place: Rope (4 curve points a joint, 0.1 wide) with its LineRenderer and
	/// its joints 1 apart downward, each kinematic with a hinge, a sprite and a trigger.</summary>
	static Rope HangingRope(GameObject root, int joints)
	{
		root.AddComponent<LineRenderer>();
		for (int i = 0; i < joints; i++)
		{
			GameObject joint = Child(root, "joint " + i, new Vector3(0f, -i, 0f));
			Add<Rigidbody2D>(joint, b => b.isKinematic = true);
			joint.AddComponent<HingeJoint2D>();
			joint.AddComponent<SpriteRenderer>();
			Add<BoxCollider2D>(joint, c => c.isTrigger = true);
		}
		return Add<Rope>(root, r => { r.curveSamplePoints = 4; r.ropeWidth = 0.1f; r.jointDistance = -1f; });
	}

	/// <summary>A letter prefab lying with its left foot at the place, hung on a rope of 8 joints from 9 above the ground:
	/// the group holds the letter and its "rope", which the letter drops and shrinks when it dies on spikes; the letter
	/// respawns as an object the hero's death clears.</summary>
	public static GameObject RopeLetter(char letter, Vector3 leftFoot)
	{
		return PrefabAt(leftFoot, () =>
		{
			GameObject go = new GameObject("rope letter " + letter);
			GameObject letterObject = LetterObject(letter);
			letterObject.transform.SetParent(go.transform, false);
			letterObject.transform.localPosition = new Vector3(LetterWidth / 2f, LetterHeight / 2f, 0f);
			InstantiationValuesManager values = letterObject.GetComponent<InstantiationValuesManager>();
			values.instantiationIndex = -1;
			values.resetOnDeath = true;
			HangingRope(Child(go, "rope", new Vector3(LetterWidth / 2f, 9f, 0f)), 8);
			return go;
		});
	}

	/// <summary>The oblivion machine standing at the place: its body work, the letter dump 2 above (with a kinematic letter
	/// body) and the head dummy, which the machine makes World's hero when it starts; World drops the dummy when it brings
	/// the hero.</summary>
	public static OblivionMachine OblivionMachineObject(Vector3 position)
	{
		GameObject go = new GameObject("oblivion machine");
		go.transform.position = position;
		GameObject dump = Child(go, "letter dump", new Vector3(0f, 2f, 0f));
		Add<Rigidbody2D>(Child(dump, "dumped letter"), b => b.isKinematic = true);
		return Add<OblivionMachine>(go, m =>
		{
			m.headDummy = Child(go, "head dummy", new Vector3(1f, 1f, 0f));
			m.bodyWork = Child(go, "body work").transform;
			m.letterDump = dump.transform;
		});
	}

	/// <summary>A lightning prefab in the sky (its sprite, three thunder clips) with a "lightning_mask" sprite on the
	/// ground below it, which it lights at half its intensity on the Foreground layer.</summary>
	public static GameObject LightningPrefab(Vector3 position)
	{
		return PrefabAt(position, () =>
		{
			GameObject go = new GameObject("lightning");
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<AudioSource>();
			Add<Audio>(go, a => { a.audioClips = Clips("thunder", 3); a.volumes = new[] { 1f, 1f, 1f }; });
			Add<Lightning>(go, l => { l.lightningIntensity = 1f; l.lightMaskIntensity = 0.5f; l.lightMaskLayer = "Foreground"; l.color = new Color(1f, 1f, 1f, 0f); });
			GameObject mask = Child(go, "lightning mask", new Vector3(0f, -10f, 0f));
			mask.tag = "lightning_mask";
			mask.AddComponent<SpriteRenderer>();
			return go;
		});
	}

	/// <summary>An eye at the place: its centre and the pupil (LookAtObject), which moves up to 0.5 towards the target
	/// while activateLookAt is on and back to the centre otherwise.</summary>
	public static LookAtObject Eye(Vector3 position, Transform target)
	{
		GameObject center = new GameObject("eye");
		center.transform.position = position;
		return Add<LookAtObject>(Child(center, "pupil"), l =>
		{
			l.eyeCenter = center.transform;
			l.lookAtTransform = target;
			l.radius = 0.5f;
			l.lookSpeed = 5f;
			l.lookAtObjectHeightCorrection = 1f;
		});
	}

	/// <summary>A trigger 1 wide and 10 high on the ground that turns the paper overlay to a predefined colour at an
	/// opacity step when anything enters it.</summary>
	public static PaperOverlayTrigger PaperOverlayTriggerObject(Vector3 position, int colorIndex, int opacityIndex)
	{
		GameObject go = new GameObject("paper overlay trigger");
		go.transform.position = position + new Vector3(0f, 5f, 0f);
		Add<BoxCollider2D>(go, c => { c.size = new Vector2(1f, 10f); c.isTrigger = true; });
		return Add<PaperOverlayTrigger>(go, t => { t.colorIndex = colorIndex; t.opacityIndex = opacityIndex; t.colorChangeSpeed = 3f; });
	}

	/// <summary>The level's sound settings: RecordedPitches and the ReverbZonesManager with its zones cave, hall and open.</summary>
	public static ReverbZonesManager SoundSettings()
	{
		GameObject go = new GameObject("sound settings");
		go.AddComponent<RecordedPitches>();
		return Add<ReverbZonesManager>(go, r => r.reverbZones = new[] { Child(go, "cave"), Child(go, "hall"), Child(go, "open") });
	}

	/// <summary>A prefab of the decorations that run by themselves: a wobbling seed 5 above the place with a child that
	/// keeps its rotation at 45 degrees, and 2 right an ink line (InkLine over its mask line, InkularityCheck) with a
	/// growing InkLineRenderer.</summary>
	public static GameObject Decorations(Vector3 position)
	{
		return PrefabAt(position, () =>
		{
			GameObject go = new GameObject("decorations");
			GameObject seed = Child(go, "seed", new Vector3(0f, 5f, 0f));
			seed.AddComponent<Wobble>();
			Add<KeepRotation>(Child(seed, "upright leaf"), k => k.eulerAngles = new Vector3(0f, 0f, 45f));
			GameObject ink = Child(go, "ink line", new Vector3(2f, 1f, 0f));
			GameObject mask = Child(ink, "mask line");
			Add<InkLine>(ink, l => { l.spriteLength = 4f; l.maskLine = mask.transform; });
			ink.AddComponent<InkularityCheck>();
			ink.AddComponent<LineRenderer>();
			ink.AddComponent<InkLineRenderer>();
			return go;
		});
	}

	/// <summary>A prefab of rain falling from 10 above the place (particles on the Water layer) and background dust
	/// (legacy particles blown by a random force and growing at random).</summary>
	public static GameObject Rain(Vector3 position)
	{
		return PrefabAt(position, () =>
		{
			GameObject go = new GameObject("rain");
			GameObject water = Child(go, "rain particles", new Vector3(0f, 10f, 0f));
			water.AddComponent<ParticleSystem>();
			water.AddComponent<ParticleSystemRenderer>();
			Add<Particles>(water, p => { p.rain = true; p.sortingOrder = 3; });
			GameObject dust = Child(go, "dust", new Vector3(0f, 1f, 0f));
			dust.AddComponent<ParticleAnimator>();
			dust.AddComponent<ParticleRenderer>();
			Add<Particles>(dust, p =>
			{
				p.background = true;
				p.randomForce = true;
				p.forceMin = new Vector2(-1f, 2f);
				p.forceMax = new Vector2(1f, 3f);
				p.randomSizeGrow = true;
				p.sizeGrowMinMax = new Vector2(0.1f, 0.2f);
			});
			return go;
		});
	}
}
