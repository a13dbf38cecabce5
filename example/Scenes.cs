using System;
using UnityEngine;

/// <summary>The engine data the first commit never held: the scenes by build index and the Resources prefabs,
/// in the plainest layout of the objects that the scripts look up, with blank art.</summary>
public static partial class Scenes
{
	public static void Register()
	{
		RegisterAssets();
		Engine.RegisterScene(0, "MainMenu", MainMenu);
		Engine.RegisterScene(6, "EmptySceneManager", EmptySceneManager);
		for (int chapter = 0; chapter < 4; chapter++)
		{
			int index = chapter;
			Engine.RegisterScene(chapter + 1, "Chapter" + chapter, () => Chapter(index));
		}
		Engine.RegisterScene(5, "Epilogue", Epilogue);
	}

	public static Texture2D Tex(string name, int width = 512, int height = 128)
	{
		return new Texture2D(name, width, height);
	}

	public static Texture2D[] Texs(string name, int count, int width = 512, int height = 128)
	{
		Texture2D[] textures = new Texture2D[count];
		for (int i = 0; i < count; i++)
			textures[i] = Tex(name + "_" + i, width, height);
		return textures;
	}

	public static GameObject Child(GameObject parent, string name, Vector3 localPosition = default(Vector3))
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		child.transform.localPosition = localPosition;
		return child;
	}

	public static T Add<T>(GameObject target, Action<T> setup = null) where T : Component
	{
		T component = target.AddComponent<T>();
		setup?.Invoke(component);
		return component;
	}
}
