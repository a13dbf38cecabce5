using UnityEngine;

public static partial class Scenes
{
	/// <summary>The prologue's first segment as its intro plays it: the level without the debug start, a cutscene camera,
	/// the IntroSecuence (with an Animator, whose clip calls InstantiateStuff) dropping the head at x 0 and two falling
	/// letters, a head braker at x 2.5 and the hero's body lying on the ground ahead (tag body_e).</summary>
	public static IntroSecuence Intro(Vector3 bodyPosition)
	{
		Common();
		CameraObjects();
		GameObject world = WorldObject(0, Vector3.zero);
		Ground(new Vector3(-50f, 0f, 0f), 120f);
		DisplayCameraObject();
		Segment(world, 0, Vector3.zero, new GameObject[0][], new GameObject[0]);
		GameObject cutscene = new GameObject("cutscene camera");
		cutscene.tag = "cutscene_camera";

		GameObject body = new GameObject("body_e", typeof(SpriteRenderer));
		body.tag = "body_e";
		body.transform.position = bodyPosition + new Vector3(0f, 0.5f, 0f);
		Add<BoxCollider2D>(body, c => { c.size = new Vector2(1f, 1f); c.isTrigger = true; });

		// stops the head where it lands
		GameObject braker = new GameObject("head braker");
		braker.tag = "head_braker";
		braker.transform.position = new Vector3(2.5f, 0.5f, 0f);
		Add<BoxCollider2D>(braker, c => c.size = new Vector2(0.2f, 1f));

		GameObject intro = new GameObject("intro");
		intro.AddComponent<Animator>();
		GameObject letters = Child(intro, "letters");
		return Add<IntroSecuence>(intro, s =>
		{
			s.herohead = IntroHeadPrefab();
			s.positions = new[] { Child(intro, "head position", new Vector3(0f, 3f, 0f)).transform, Child(intro, "letter position", new Vector3(-12f, 4f, 0f)).transform };
			s.letterParent = letters.transform;
			s.additionalLetters = new[] { FallingLetter('t'), FallingLetter('o') };
		});
	}

	/// <summary>IntroSecuence.herohead: a root with child "01_JustHead" (the player's rolling head: body, circle collider, HeadSounds,
	/// JustHead handing over to the hero prefab).</summary>
	static GameObject IntroHeadPrefab()
	{
		return Engine.BuildPrefab(() =>
		{
			GameObject go = new GameObject("intro head");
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
