using UnityEngine;

public static partial class Scenes
{
	/// <summary>The prologue's first segment as its intro plays it: the level without the debug start, and the intro
	/// from x 0 with the body lying at the given place.</summary>
	public static IntroSecuence Intro(Vector3 bodyPosition)
	{
		GameObject world = WorldBase(0, Vector3.zero);
		Segment(world, 0, Vector3.zero, new GameObject[0][], new GameObject[0]);
		return IntroObjects(Vector3.zero, bodyPosition);
	}

	/// <summary>The intro from its origin, under its IntroSecuence (with an Animator, whose clip calls InstantiateStuff):
	/// a cutscene camera, the head dropped at the origin and two falling letters, a head braker 2.5 right of it and
	/// the hero's body lying on the ground at the given offset (tag body_e).</summary>
	public static IntroSecuence IntroObjects(Vector3 origin, Vector3 bodyOffset)
	{
		GameObject intro = new GameObject("intro");
		intro.transform.position = origin;
		intro.AddComponent<Animator>();
		Add<AnimationClips>(intro, a => a.clips = new[] { AnimationClips.On(null, false, 0f, "2 InstantiateStuff") });
		Child(intro, "cutscene camera").tag = "cutscene_camera";

		GameObject body = Child(intro, "body_e", bodyOffset + new Vector3(0f, 0.5f, 0f));
		body.tag = "body_e";
		body.AddComponent<SpriteRenderer>();
		Add<BoxCollider2D>(body, c => { c.size = new Vector2(1f, 1f); c.isTrigger = true; });

		// stops the head where it lands
		GameObject braker = Child(intro, "head braker", new Vector3(2.5f, 0.5f, 0f));
		braker.tag = "head_braker";
		Add<BoxCollider2D>(braker, c => c.size = new Vector2(0.2f, 1f));

		GameObject letters = Child(intro, "letters");
		return Add<IntroSecuence>(intro, s =>
		{
			s.herohead = IntroHeadPrefab();
			s.positions = new[] { Child(intro, "head position", new Vector3(0f, 3f, 0f)).transform, Child(intro, "letter position", new Vector3(-12f, 4f, 0f)).transform };
			s.letterParent = letters.transform;
			s.additionalLetters = new[] { FallingLetter('t'), FallingLetter('o') };
		});
	}

	/// <summary>IntroSecuence.herohead: a root whose clip lets the head roll once it has fallen off the dump, with child
	/// "01_JustHead" (the player's rolling head: body, circle collider, HeadSounds, JustHead handing over to the hero prefab).</summary>
	static GameObject IntroHeadPrefab()
	{
		return Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject("intro head", typeof(Animator));
			Add<AnimationClips>(go, a => a.clips = new[] { AnimationClips.On(null, false, 0f, "3 JustHead.fallingOfDump false") });
			GameObject head = Child(go, "01_JustHead");
			head.tag = "Player";
			Add<Rigidbody2D>(head, r => r.gravityScale = 4f);
			Add<CircleCollider2D>(head, c => c.radius = 0.4f);
			head.AddComponent<AudioSource>();
			head.AddComponent<HeadSounds>();
			Add<SpriteRenderer>(head, s => s.sprite = new Sprite("hero head"));
			Add<JustHead>(head, j => j.heroPrefab = Hero);
			return go;
		});
	}

	/// <summary>A letter of the intro that only falls: sprite, body and collider on its root.</summary>
	static GameObject FallingLetter(char letter)
	{
		return Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject("intro letter " + letter, typeof(SpriteRenderer));
			go.AddComponent<Rigidbody2D>();
			Add<BoxCollider2D>(go, c => c.size = new Vector2(LetterWidth - 0.2f, LetterHeight));
			go.layer = LetterLayer;
			return go;
		});
	}
}
