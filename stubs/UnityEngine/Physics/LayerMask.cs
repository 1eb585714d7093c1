// Stand-in for UnityEngine's LayerMask (Unity not available here): a bit mask of the 32 physics
// layers, with the layer names the game looks up.
namespace UnityEngine
{
	public struct LayerMask
	{
		int mask;

		// Built-in layers and the game's own; the game also hard-codes 9 toaster, 11 toast, 12 ball,
		// 14 ejector.
		static readonly string[] names = Names();

		static string[] Names()
		{
			var n = new string[32];
			n[0] = "Default"; n[1] = "TransparentFX"; n[2] = "Ignore Raycast"; n[4] = "Water"; n[5] = "UI";
			n[9] = "Toaster"; n[10] = "Goal"; n[11] = "Toast"; n[12] = "Ball"; n[14] = "Ejector";
			return n;
		}

		public int value { get { return mask; } set { mask = value; } }

		public static implicit operator int(LayerMask layerMask) { return layerMask.mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { mask = intVal }; }

		public static int NameToLayer(string layerName)
		{
			return System.Array.IndexOf(names, layerName);
		}
	}
}
