using UnityEngine;

public static partial class Scenes
{
	/// <summary>Chapter 1, a job group a segment (segment i from x 40*i): 0 the transformer words "lie" and "hate", 1 "doom"
	/// and "fear", each with one letter apart that the hero walking right pushes into it, and behind the start the restart
	/// menu; 2 the doom, gorge, crush and propaganda assets with their activation triggers; 3 the named animation triggers
	/// and the multiple generic trigger; 4 a cinematic stop (with its camera zoom) and a balance, each released by its
	/// cinematic's clip; 5 a hero cinematic on an activated asset and the switch to a cinematic that gives a new hero;
	/// 6 the infinity room (its loop reaches from segment 5's end into segment 7); 8 "escape" with its asset; 9 the
	/// chapter's end, which loads chapter 2.</summary>
	static void Chapter1(GameObject world)
	{
		Vector3 At(int segment, float offset) => new Vector3(SegmentX(1, segment) + offset, 0f, 0f);

		SegmentAt(world, 1, 0, new[] { Letters("l", At(0, 3f)), Letters("ie", At(0, 5.5f)), Letters("h", At(0, 21f)), Letters("ate", At(0, 23.5f)) });
		CinematicReaction(At(0, -20f), HeroCinematicReactions.Reactions.ShowRestartMenu);
		SegmentAt(world, 1, 1, new[] { Letters("d", At(1, 3f)), Letters("oom", At(1, 5.5f)), Letters("f", At(1, 21f)), Letters("ear", At(1, 23.5f)) });

		GameObject active = ActivationTriggerPrefab<ActivationTrigger>(Vector3.zero, t => t.assetType = ActivationTrigger.AssetType.Simple);
		SegmentAt(world, 1, 2, new[]
		{
			ActivatedAsset(AnimatedAsset<DoomMonster>("doom", At(2, 10f)), At(2, 4f), ActivationTrigger.AssetType.Doom,
				go => Add<DoomConfiguration>(go, d => { d.landingIndex = 2; d.screamSky = true; d.animationIndex = 3; d.doomIndex = 1; })),
			new[] { AnimatedAsset<Gorge>("gorge", At(2, 18f)), ActivationTriggerPrefab<ActivationTrigger>(At(2, 12f), t =>
			{
				t.assetType = ActivationTrigger.AssetType.Gorge;
				t.justConfiguration = true;
				t.replaceInactiveTrigger = true;
				t.avtiveActivationTrigger = active;
			}, go => Add<GorgeConfiguration>(go, g => g.animationIndex = 2)) },
			ActivatedAsset(AnimatedAsset<Crush>("crush", At(2, 26f)), At(2, 20f), ActivationTrigger.AssetType.Crush,
				go => Add<CrushConfiguration>(go, c => { c.activationDelay = 1f; c.animatorSpeed = 2f; })),
			ActivatedAsset(AnimatedAsset<Propaganda>("propaganda", At(2, 36f)), At(2, 30f), ActivationTrigger.AssetType.Propaganda),
		});

		SegmentAt(world, 1, 3, new[]
		{
			new[]
			{
				AnimatedPrefab("at start", At(3, 4f), go => Add<TriggerAnimation>(go, t => { t.dictionaryType = AdditionalObjectsToTrigger.dictionaryTypes.TRIGGER_AT_START; t.animatorParameterName = "open"; })),
				AnimatedPrefab("gate", At(3, 8f), go => Add<TriggerAnimation>(go, t => { t.dictionaryType = AdditionalObjectsToTrigger.dictionaryTypes.TUTORIAL_GATE; t.animatorParameterName = "open"; })),
				// the lamp lights when the hero passes; its clip then makes the first object fall
				AnimatedPrefab("lamp", At(3, 12f), go =>
				{
					Add<BoxCollider2D>(go, c => { c.size = new Vector2(1f, 4f); c.isTrigger = true; });
					Add<TriggerAnimation_WithTrigger>(go, t => { t.dictionaryType = AdditionalObjectsToTrigger.dictionaryTypes.SIMPLE; t.parfametertype = TriggerAnimation.parameterTypes.BOOLEAN;
						t.animatorParameterName = "lit"; t.booleanCondition = true; t.timedelay = 0.5f; });
					Add<TriggerAnimationEvents>(go, e => { e.objectIndexes = new[] { 0 }; e.triggerNames = new[] { "fall" }; });
					Add<AnimationClips>(go, a => a.clips = new[] { AnimationClips.On("lit", false, 0f, "0.5 TriggerAnimation_AnimationIndex 0") });
				}),
			},
			new[]
			{
				AnimatedAsset<Animator>("first", At(3, 20f)), AnimatedAsset<Animator>("second", At(3, 26f)),
				ActivationTriggerPrefab<ActivationTrigger_Multiple_Generic>(At(3, 30f), t =>
				{
					t.justConfiguration = true;
					t.objectsCount = 2;
					t.activationOffsets = new[] { 5f, -1f };
					t.animatorSpeeds = new[] { 0.5f, 2f };
				}),
			},
		});

		HeroCinematicReactions stop = CinematicReaction(At(4, 6f), HeroCinematicReactions.Reactions.Stop, "0 ChangeCameraZoomPoints", "2 AllowHeroMovement");
		stop.activateCinematicAnimationImidiatly = true;
		stop.zoomA = 14f;
		stop.zoomB = 9f;
		stop.zoomPointA = stop.transform;
		stop.zoomPointB = Child(stop.gameObject, "zoom point", new Vector3(20f, 0f, 0f)).transform;
		HeroCinematicReactions balance = CinematicReaction(At(4, 24f), HeroCinematicReactions.Reactions.Balance_Scared, "2 ReleaseBlockMovement");
		balance.activateCinematicAnimationImidiatly = true;
		balance.isKinematic = true;

		SegmentAt(world, 1, 5, new[] { ActivatedAsset(AnimatedAsset<DoomMonster>("doom cinematic", At(5, 10f)), At(5, 4f), ActivationTrigger.AssetType.HeroCinematics,
			go => Add<HeroCinematics>(go, h => h.cinematicIndex = 2)) });
		CinematicReaction(At(5, 14f), HeroCinematicReactions.Reactions.SwitchToCinematic, "2 RepositionMainCamera", "2 ResetIntroCinematicsWithDeactivationChildCount 2");

		// the room's fall triggers hang where a jump reaches them
		InfinityRoom(At(6, 20f), At(6, 12f) + new Vector3(0f, 3.5f, 0f));
		SegmentAt(world, 1, 6, new[] { Letters("o", At(6, 23f)) });

		GameObject loophole = Asset("loophole", "escape", At(8, 18f));
		loophole.GetComponent<Assets>().keepActivated = true;
		SegmentAt(world, 1, 8, new[] { Letters("e", At(8, 3f)), Letters("scape", At(8, 5.5f)) }, new[] { loophole });
		CinematicReaction(At(9, 30f), HeroCinematicReactions.Reactions.LoadChapter).chapterToLoad = 3;
	}
}
