/*
 * GetInstance creates the manager lazily on an object kept across scene loads, and applies the
 * saved quality level only at that creation. After that, Update compares the screen size with the
 * last size seen each frame. Each change runs every registered callback once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Graphics quality (Low 0, Med 1, High 2, the saved "graphicSettings" value) and resolution-change callbacks.
// Made on first use on its own object that lives across scenes.
public class ScreenManager : MonoBehaviour
{
	static ScreenManager instance;

	List<Action> resolutionCallbacks = new List<Action>();
	int lastWidth;
	int lastHeight;

	public static ScreenManager GetInstance()
	{
		if (instance == null)
		{
			GameObject screenManagerObject = new GameObject("ScreenManager");
			DontDestroyOnLoad(screenManagerObject);
			instance = screenManagerObject.AddComponent<ScreenManager>();
			QualitySettings.SetQualityLevel(SaveGameWrapper.getInstance().GetInt("graphicSettings"));
		}
		return instance;
	}

	void Awake()
	{
		// Recording the starting size prevents callbacks from firing in the first frame.
		lastWidth = Screen.width;
		lastHeight = Screen.height;
	}

	void Update()
	{
		if (Screen.width != lastWidth || Screen.height != lastHeight)
		{
			lastWidth = Screen.width;
			lastHeight = Screen.height;
			foreach (Action callback in resolutionCallbacks)
			{
				callback();
			}
		}
	}

	public void RegisterCallback(Action callback)
	{
		// Callbacks are never removed, and one registered twice runs twice per change.
		resolutionCallbacks.Add(callback);
	}

	public void SetToLow()
	{
		QualitySettings.SetQualityLevel(0);
	}

	public void SetToMed()
	{
		QualitySettings.SetQualityLevel(1);
	}

	public void SetToHigh()
	{
		QualitySettings.SetQualityLevel(2);
	}
}
