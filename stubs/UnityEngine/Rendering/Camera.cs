// Stand-in for UnityEngine's Camera, Light and RenderSettings (Unity not available here): nothing
// is rendered; values are held, and the camera maps points with a plain orthographic projection
// (camera position and orthographicSize, Screen size; rotation ignored).
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main =>
			FindObjectsOfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));

		// Only set while a camera renders, which never happens here.
		public static Camera current => null;

		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public RenderTexture targetTexture { get; set; }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float halfH = orthographicSize, halfW = orthographicSize * Screen.width / Screen.height;
			return new Vector3(0.5f + d.x / (2 * halfW), 0.5f + d.y / (2 * halfH), d.z);
		}
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
	}

	public static class RenderSettings
	{
		static readonly Color defaultAmbient = new Color(0.5f, 0.5f, 0.5f, 1f);

		static RenderSettings() { StandIn.Engine.Resetting += () => ambientSkyColor = defaultAmbient; }

		public static Color ambientSkyColor { get; set; } = defaultAmbient;
		// Same value as ambientSkyColor, as in Unity.
		public static Color ambientLight { get => ambientSkyColor; set => ambientSkyColor = value; }
	}
}
