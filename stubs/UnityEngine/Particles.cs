// Stands in for Unity's particles: ParticleSystem (with its renderer) and the legacy ParticleEmitter,
// ParticleAnimator and ParticleRenderer. No particles are simulated; they keep their settings and count what is emitted.
// In Unity a ParticleSystem brings its ParticleSystemRenderer; here the host adds it beside the system.

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startLifetime = 5f;
		bool playing;
		bool emissionEnabled = true;
		int count;

		public struct EmissionModule
		{
			internal ParticleSystem system;

			public bool enabled
			{
				get { return system.emissionEnabled; }
				set { system.emissionEnabled = value; }
			}
		}

		public EmissionModule emission { get { return new EmissionModule { system = this }; } }

		public bool isPlaying { get { return playing; } }
		public int particleCount { get { return count; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { count = 0; }
		public void Emit(int count) { this.count += count; }
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		int count;

		public int particleCount { get { return count; } }

		public void Emit() { count++; }
		public void Emit(int count) { this.count += count; }
		public void Simulate(float deltaTime) { }
	}

	public class ParticleAnimator : Component
	{
		public Vector3 force;
		public float sizeGrow;
	}

	public class ParticleRenderer : Renderer
	{
	}
}
