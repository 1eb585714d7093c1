/*
 * UI helpers: a search up the hierarchy for a component, a comparison that orders UI raycast hits
 * front first, and a scroll that brings a selected item into the view of the nearest ScrollRect
 * above it, which it finds through that search.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class UIModuleHelpers
{
	/// <summary>
	/// Checks the object itself first, then its parents, and stops before maxTransform, which is
	/// not searched.
	/// </summary>
	public static T FindComponentUpHierarchy<T>(this Transform objectTransform, Transform maxTransform = null)
	{
		// IsChildOf is also true when the object is maxTransform itself; the loop then never runs
		// and default is returned.
		if (maxTransform != null && !objectTransform.IsChildOf(maxTransform))
			return default(T);

		T comp = default(T);

		while (objectTransform != null && objectTransform != maxTransform)
		{
			comp = objectTransform.GetComponent<T>();

			if (comp != null)
			{
				return comp;
			}

			objectTransform = objectTransform.parent;
		}

		return default(T);
	}

	/// <summary>
	/// A negative result sorts lhs first. Hits from different modules go by higher camera depth,
	/// then higher sortOrderPriority and renderOrderPriority; after that by higher sorting layer
	/// value, sortingOrder and depth, then by shorter distance, and finally by index.
	/// </summary>
	public static int RaycastComparer(RaycastResult lhs, RaycastResult rhs)
	{
		if (lhs.module != rhs.module)
		{
			// Example: depths 0 for lhs and 1 for rhs return 1, so the hit seen by the deeper
			// camera comes first.
			if (lhs.module.eventCamera != null && rhs.module.eventCamera != null && lhs.module.eventCamera.depth != rhs.module.eventCamera.depth)
			{
				// need to reverse the standard compareTo
				if (lhs.module.eventCamera.depth < rhs.module.eventCamera.depth)
					return 1;
				if (lhs.module.eventCamera.depth != rhs.module.eventCamera.depth)
					return -1;

				return 0;
			}

			if (lhs.module.sortOrderPriority != rhs.module.sortOrderPriority)
				return rhs.module.sortOrderPriority.CompareTo(lhs.module.sortOrderPriority);

			if (lhs.module.renderOrderPriority != rhs.module.renderOrderPriority)
				return rhs.module.renderOrderPriority.CompareTo(lhs.module.renderOrderPriority);
		}

		if (lhs.sortingLayer != rhs.sortingLayer)
		{
			// Uses the layer value to properly compare the relative order of the layers.
			var rid = SortingLayer.GetLayerValueFromID(rhs.sortingLayer);
			var lid = SortingLayer.GetLayerValueFromID(lhs.sortingLayer);
			return rid.CompareTo(lid);
		}


		if (lhs.sortingOrder != rhs.sortingOrder)
			return rhs.sortingOrder.CompareTo(lhs.sortingOrder);

		if (lhs.depth != rhs.depth)
			return rhs.depth.CompareTo(lhs.depth);


		if (lhs.distance != rhs.distance)
			return lhs.distance.CompareTo(rhs.distance);

		return lhs.index.CompareTo(rhs.index);
	}

	/// <summary>
	/// Only the vertical scroll changes: every edge is turned into a world y, and when the item's
	/// top is above the viewport or its bottom below, the item is moved inside by a random 40 to 60
	/// percent of half the viewport height.
	/// </summary>
	public static void AutoScrollDropdown(Selectable obj)
	{
		if (obj == null)
			return;

		ScrollRect scrollRect = UIModuleHelpers.FindComponentUpHierarchy<ScrollRect>(obj.transform, null);

		if (scrollRect == null)
			return;

		RectTransform rect = obj.GetComponent<RectTransform>();
		RectTransform scrollRectTransform = scrollRect.GetComponent<RectTransform>();

		// scroll values
		Vector3 conversionPoint = new Vector3();

		conversionPoint.y = rect.rect.yMax;
		float rectYMax = rect.TransformPoint(conversionPoint).y;

		conversionPoint.y = rect.rect.yMin;
		float rectYMin = rect.TransformPoint(conversionPoint).y;


		conversionPoint.y = scrollRectTransform.rect.yMax;
		float scrollYMax = scrollRect.transform.TransformPoint(conversionPoint).y;

		conversionPoint.y = scrollRectTransform.rect.yMin;
		float scrollYMin = scrollRect.transform.TransformPoint(conversionPoint).y;

		// Viewport height in world units.
		float visibleAreaRange = scrollYMax - scrollYMin;

		conversionPoint.y = scrollRect.content.rect.yMin;
		float contentRange0 = scrollRect.content.transform.TransformPoint(conversionPoint).y;

		conversionPoint.y = scrollRect.content.rect.yMax;
		float contentRange1 = scrollRect.content.transform.TransformPoint(conversionPoint).y;

		var normalisedPosition = scrollRect.normalizedPosition;

		if (rectYMax > scrollYMax)
		{
			// The target range is the content span shrunk by half a viewport at each end, and
			// InverseLerp clamps the result to 0..1, where 0 is the bottom. Example: content -1000
			// to 0, viewport 200, item top -300 and factor 0.5: InverseLerp(-900, -100, -350)
			// gives 0.6875.
			normalisedPosition.y = Mathf.InverseLerp(contentRange0 + visibleAreaRange / 2, contentRange1 - visibleAreaRange / 2, rectYMax - visibleAreaRange / 2 * UnityEngine.Random.Range(0.4f, 0.6f));
		} else if (rectYMin < scrollYMin)
		{
			normalisedPosition.y = Mathf.InverseLerp(contentRange0 + visibleAreaRange / 2, contentRange1 - visibleAreaRange / 2, rectYMin + visibleAreaRange / 2 * UnityEngine.Random.Range(0.4f, 0.6f));
		} else
		{
			// An item already fully in view leaves the scroll as it is.
			return;
		}

		scrollRect.normalizedPosition = normalisedPosition;
	}
}
