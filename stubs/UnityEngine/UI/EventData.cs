// Stand-in for UnityEngine.EventSystems' event data, RaycastResult and handler interfaces
// (Unity is not available here).
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		readonly EventSystem system;

		public BaseEventData(EventSystem eventSystem) { system = eventSystem; }

		public GameObject selectedObject
		{
			get { return system.currentSelectedGameObject; }
			set { system.SetSelectedGameObject(value, this); }
		}
	}

	/// <summary>
	/// Only position and scrollDelta are held, and both stay zero until set; Unity's
	/// PointerEventData also carries the button, the delta, and press and drag state.
	/// </summary>
	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position { get; set; }
		public Vector2 scrollDelta { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
		public BaseRaycaster module;
		public float distance;
		public float index;
		public int depth;
		public int sortingLayer;
		public int sortingOrder;
	}

	public interface ISelectHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler { void OnDeselect(BaseEventData eventData); }
	public interface IUpdateSelectedHandler { void OnUpdateSelected(BaseEventData eventData); }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IScrollHandler { void OnScroll(PointerEventData eventData); }
}
