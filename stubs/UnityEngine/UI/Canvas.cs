// Stand-in for UnityEngine's Canvas and CanvasGroup (Unity is not available here): plain values, no drawing.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public static void ForceUpdateCanvases() { }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		// Selectables below an enabled group that is not interactable are not interactable.
		public bool interactable { get; set; } = true;
	}
}
