// Stand-in for the classic Perlin noise utility class: real 3-D gradient noise (a lattice of pseudo-random
// gradients chosen from the twelve cube-edge directions, blended with a quintic fade), in about [-1, 1] and 0 at
// every lattice point. The lattice comes from a fixed seed, so every instance and every run gives the same field.
using System;

public class Perlin {
	private const int Seed = 20130401;

	private static readonly int[,] Gradients = {
		{ 1, 1, 0 }, { -1, 1, 0 }, { 1, -1, 0 }, { -1, -1, 0 },
		{ 1, 0, 1 }, { -1, 0, 1 }, { 1, 0, -1 }, { -1, 0, -1 },
		{ 0, 1, 1 }, { 0, -1, 1 }, { 0, 1, -1 }, { 0, -1, -1 }
	};

	private readonly int[] permutation = new int[512];

	public Perlin() {
		int[] shuffled = new int[256];
		for (int i = 0; i < 256; i++) {
			shuffled[i] = i;
		}
		Random random = new Random(Seed);
		for (int i = 255; i > 0; i--) {
			int j = random.Next(i + 1);
			int swap = shuffled[i];
			shuffled[i] = shuffled[j];
			shuffled[j] = swap;
		}
		for (int i = 0; i < 512; i++) {
			permutation[i] = shuffled[i & 255];
		}
	}

	public float Noise(float x, float y, float z) {
		double fx = Math.Floor(x);
		double fy = Math.Floor(y);
		double fz = Math.Floor(z);
		int ix = (int)((long)fx & 255);
		int iy = (int)((long)fy & 255);
		int iz = (int)((long)fz & 255);
		double dx = x - fx;
		double dy = y - fy;
		double dz = z - fz;
		double u = Fade(dx);
		double v = Fade(dy);
		double w = Fade(dz);

		double c000 = Corner(ix, iy, iz, dx, dy, dz);
		double c100 = Corner(ix + 1, iy, iz, dx - 1, dy, dz);
		double c010 = Corner(ix, iy + 1, iz, dx, dy - 1, dz);
		double c110 = Corner(ix + 1, iy + 1, iz, dx - 1, dy - 1, dz);
		double c001 = Corner(ix, iy, iz + 1, dx, dy, dz - 1);
		double c101 = Corner(ix + 1, iy, iz + 1, dx - 1, dy, dz - 1);
		double c011 = Corner(ix, iy + 1, iz + 1, dx, dy - 1, dz - 1);
		double c111 = Corner(ix + 1, iy + 1, iz + 1, dx - 1, dy - 1, dz - 1);

		double y0 = Lerp(Lerp(c000, c100, u), Lerp(c010, c110, u), v);
		double y1 = Lerp(Lerp(c001, c101, u), Lerp(c011, c111, u), v);
		return (float)Lerp(y0, y1, w);
	}

	// The gradient of lattice corner (ix, iy, iz) dotted with the offset from that corner.
	private double Corner(int ix, int iy, int iz, double dx, double dy, double dz) {
		int hash = permutation[permutation[permutation[ix] + iy] + iz] % 12;
		return Gradients[hash, 0] * dx + Gradients[hash, 1] * dy + Gradients[hash, 2] * dz;
	}

	private static double Fade(double t) {
		return t * t * t * (t * (t * 6 - 15) + 10);
	}

	private static double Lerp(double a, double b, double t) {
		return a + (b - a) * t;
	}
}
