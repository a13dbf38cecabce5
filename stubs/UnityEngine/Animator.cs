// Stands in for Unity's Animator. There are no controllers or clips: the Animator keeps the parameters, speed,
// layer weights and the state name it was told to play, and advances the state's time. Parameters of any name are
// accepted. A trigger stays set until ResetTrigger (no state machine consumes it); GetBool reads triggers too.
// Animation events are called by name by whoever plays the host's part (Engine.AnimationEvent).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string stateName;

		/// <summary>Time in the state; with no clips a state counts as one second long.</summary>
		public float normalizedTime;

		public bool IsName(string name) { return stateName == name; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		string stateName = "";
		float stateTime;

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetTrigger(string name) { bools[name] = true; }
		public void ResetTrigger(string name) { bools[name] = false; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }

		// Layer 0 (the base layer) weighs 1, the others 0 until set.
		public float GetLayerWeight(int layerIndex) { return layerWeights.TryGetValue(layerIndex, out float w) ? w : layerIndex == 0 ? 1f : 0f; }
		public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }

		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			this.stateName = stateName;
			stateTime = normalizedTime;
		}

		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { stateName = stateName, normalizedTime = stateTime };
		}

		/// <summary>Steps the animator by deltaTime times speed (the game calls this itself while the time scale is 0).</summary>
		public void Update(float deltaTime) { stateTime += deltaTime * speed; }

		// Each frame every enabled animator of the scene steps by the scaled frame time.
		internal static void UpdateAll(float dt)
		{
			foreach (Animator a in Engine.SceneComponents<Animator>())
				if (a.enabled)
					a.Update(dt);
		}
	}
}
