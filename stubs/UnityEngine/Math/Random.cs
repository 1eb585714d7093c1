// Stand-in for UnityEngine's math types (Unity not available here): UnityEngine.Random over a System.Random;
// InitState(seed) makes runs repeatable.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }

		/// <summary>0..1, both ends included.</summary>
		public static float value => rng.Next(0, 0x1000001) / (float)0x1000000;

		/// <summary>min included, max excluded; min when both are equal.</summary>
		public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min == max ? min : min - rng.Next(0, min - max);

		/// <summary>min..max, both ends included.</summary>
		public static float Range(float min, float max) => min + (max - min) * value;
	}
}
