// Stands in for Unity's Animator. There are no controllers or clips: the Animator keeps the parameters, speed and
// layer weights. Parameters of any name are accepted. A trigger stays set until ResetTrigger (no state machine
// consumes it); GetBool reads triggers too.
// Animation events are called by name by whoever plays the host's part (Engine.AnimationEvent).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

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

		/// <summary>The game steps its animators itself while the time scale is 0; with no clips there is nothing to step.</summary>
		public void Update(float deltaTime) { }
	}
}
