using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Stands in for the animation clips Unity would play: the engine stand-in's Animator keeps its parameters but
/// has no clips, so this component, put beside an Animator, plays a few of them by rule. A clip starts when its bool
/// parameter turns on (or its float rises above 0) and stops when it turns off, or starts when its trigger is set (the
/// trigger is consumed then, as the state machine does) and plays to its end; a clip without a parameter plays from
/// the start. At their times into the clip it calls its events by name on the Animator's object; a looping clip
/// repeats while its parameter stays on. An event named "Type.field" is a key of a curve the clip animates: it sets that
/// field of the component of that type in the animated hierarchy to its argument; a key of "m_LocalPosition.x" (Unity's
/// name of the curve) moves the animated object itself along x.</summary>
public class AnimationClips : MonoBehaviour
{
	[Serializable]
	public class Clip
	{
		public string parameter;
		public bool trigger;
		public float loopLength;
		public ClipEvent[] events;
	}

	[Serializable]
	public class ClipEvent
	{
		public float time;
		public string function;
		public string argument;
	}

	public Clip[] clips = new Clip[0];

	private Animator animator;
	private float[] times;
	private bool[] playing;
	private bool[] wasOn;

	void Start()
	{
		animator = GetComponent<Animator>();
		times = new float[clips.Length];
		playing = new bool[clips.Length];
		wasOn = new bool[clips.Length];
	}

	void Update()
	{
		if (!animator.enabled)
		{
			return;
		}
		for (int i = 0; i < clips.Length; i++)
		{
			Clip clip = clips[i];
			bool on = string.IsNullOrEmpty(clip.parameter) || animator.GetBool(clip.parameter) || animator.GetFloat(clip.parameter) > 0f;
			if (clip.trigger ? on : on && !wasOn[i])
			{
				if (clip.trigger)
				{
					animator.ResetTrigger(clip.parameter);
				}
				times[i] = 0f;
				playing[i] = true;
			}
			else if (!clip.trigger && !on)
			{
				playing[i] = false;
			}
			wasOn[i] = on;
			if (playing[i])
			{
				Advance(i, Time.deltaTime * animator.speed);
			}
		}
	}

	// calls the events the clip passes in this frame; a clip that is not looping ends after its last event
	void Advance(int index, float deltaTime)
	{
		Clip clip = clips[index];
		float from = times[index], to = from + deltaTime, end = 0f;
		foreach (ClipEvent clipEvent in clip.events)
		{
			end = Mathf.Max(end, clipEvent.time);
			if (clipEvent.time >= from && clipEvent.time < to)
			{
				Fire(clipEvent);
			}
		}
		if (clip.loopLength > 0f && to >= clip.loopLength)
		{
			to -= clip.loopLength;
			foreach (ClipEvent clipEvent in clip.events)
			{
				if (clipEvent.time < to)
				{
					Fire(clipEvent);
				}
			}
		}
		else if (clip.loopLength <= 0f && to > end)
		{
			playing[index] = false;
		}
		times[index] = to;
	}

	void Fire(ClipEvent clipEvent)
	{
		if (clipEvent.function == "m_LocalPosition.x")
		{
			Vector3 position = transform.localPosition;
			position.x = float.Parse(clipEvent.argument, CultureInfo.InvariantCulture);
			transform.localPosition = position;
			return;
		}
		string[] field = clipEvent.function.Split('.');
		if (field.Length == 2)
		{
			Component target = GetComponents<Component>().Concat(transform.root.GetComponentsInChildren<Component>()).First(c => c.GetType().Name == field[0]);
			FieldInfo info = target.GetType().GetField(field[1]);
			info.SetValue(target, Convert.ChangeType(clipEvent.argument, info.FieldType, CultureInfo.InvariantCulture));
			return;
		}
		// a whole number is the event's int parameter, which Unity's clips keep apart from the string one
		Engine.AnimationEvent(gameObject, clipEvent.function, int.TryParse(clipEvent.argument, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number) ? number : clipEvent.argument);
	}

	/// <summary>A clip for the scene builders, its events written "time function [argument]", e.g. "0.15 PlayFootStepsAudio_foot left".</summary>
	public static Clip On(string parameter, bool trigger, float loopLength, params string[] events)
	{
		return new Clip
		{
			parameter = parameter,
			trigger = trigger,
			loopLength = loopLength,
			events = Array.ConvertAll(events, e =>
			{
				string[] parts = e.Split(' ');
				return new ClipEvent { time = float.Parse(parts[0], CultureInfo.InvariantCulture), function = parts[1], argument = parts.Length > 2 ? parts[2] : null };
			})
		};
	}
}
