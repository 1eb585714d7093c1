// Stand-in for UnityEngine's Texture, Texture2D, RenderTexture and Sprite (Unity not available
// here): no pixels, only sizes and the values given.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal Texture() { }
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public enum RenderTextureFormat { ARGB32, Depth, ARGBHalf, Default, RGB565, ARGBFloat }

	public class RenderTexture : Texture
	{
		RenderTexture() { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
		}

		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
	}

	public sealed class Sprite : Object
	{
		Sprite() { }

		public Rect rect { get; private set; }
		public Vector4 border { get; private set; }
	}
}
