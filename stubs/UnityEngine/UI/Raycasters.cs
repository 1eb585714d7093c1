// Stand-in for UnityEngine.EventSystems.BaseRaycaster and UnityEngine.UI.GraphicRaycaster (Unity is not
// available here): nothing is drawn, so a raycast hits only what the host/test says is under the pointer.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public abstract class BaseRaycaster : UIBehaviour
	{
		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
		public abstract Camera eventCamera { get; }
		public virtual int sortOrderPriority { get { return int.MinValue; } }
		public virtual int renderOrderPriority { get { return int.MinValue; } }
	}
}

namespace UnityEngine.UI
{
	public class GraphicRaycaster : BaseRaycaster
	{
		// Stand-in only: the object under the mouse pointer, set by the host/tests (null: nothing).
		public static GameObject StandInPointerOver;
		static GraphicRaycaster() { StandIn.Engine.Resetting += () => StandInPointerOver = null; }

		public override Camera eventCamera { get { return null; } }

		// Hits StandInPointerOver when it is active and inside this raycaster's hierarchy.
		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			GameObject over = StandInPointerOver;
			if (over != null && over.activeInHierarchy && over.transform.IsChildOf(transform))
				resultAppendList.Add(new RaycastResult { gameObject = over, module = this });
		}
	}
}
