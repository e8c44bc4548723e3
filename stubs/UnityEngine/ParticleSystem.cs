// Stand-in for the Unity engine's ParticleSystem (not the engine's code): nothing is simulated or drawn; it keeps
// its settings and the particles it is given.
namespace UnityEngine {
	public class ParticleSystem : Component {
		private Particle[] particles = new Particle[0];

		public bool enableEmission { get; set; } = true;
		public float emissionRate { get; set; } = 10f;

		public void Play() {
		}

		// Copies the particles it has into the array; returns how many it copied.
		public int GetParticles(Particle[] particles) {
			int count = System.Math.Min(particles.Length, this.particles.Length);
			System.Array.Copy(this.particles, particles, count);
			return count;
		}

		public void SetParticles(Particle[] particles, int size) {
			this.particles = new Particle[System.Math.Min(size, particles.Length)];
			System.Array.Copy(particles, this.particles, this.particles.Length);
		}

		public struct Particle {
			public Vector3 position { get; set; }
			public float size { get; set; }
			public Color32 color { get; set; }
			public float lifetime { get; set; }
		}
	}
}
