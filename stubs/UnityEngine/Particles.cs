// Stands in for Unity's particles: ParticleSystem (with its renderer) and the legacy ParticleEmitter,
// ParticleAnimator and ParticleRenderer. No particles are simulated; they keep their settings and count what is emitted.
// In Unity a ParticleSystem brings its ParticleSystemRenderer; here the host adds it beside the system.

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startLifetime = 5f;
		int count;

		public struct EmissionModule { }

		public EmissionModule emission { get { return new EmissionModule(); } }

		public int particleCount { get { return count; } }

		/// <summary>
		/// Starts nothing here; Unity's Play starts emission.
		/// </summary>
		public void Play() { }
		public void Clear() { count = 0; }
		public void Emit(int count) { this.count += count; }
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;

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
