// Stand-in for UnityEngine's TextMesh, TextAnchor, Font and SortingLayer (Unity not available
// here): text is held, not drawn.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Font : Object
	{
		internal Font() { }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public struct SortingLayer
	{
		// One sorting layer per id; its order value is the id itself.
		public static int GetLayerValueFromID(int id) => id;
	}
}
