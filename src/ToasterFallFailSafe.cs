/*
 * Whenever the bump component reports any bump, a visible toaster outside the current map's outer
 * limits is sent back to spawn with its velocity cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToasterFallFailSafe : MonoBehaviour
{
	public ToasterBump bump;
	public Toaster toaster;

	void OnEnable()
	{
		bump.OnAnyBump += CheckFailSafe;
	}

	void OnDisable()
	{
		bump.OnAnyBump -= CheckFailSafe;
	}

	public void CheckFailSafe()
	{
		if(Map.Current == null)
		{
			return;
		}
		if(toaster.Hidden)
		{
			return;
		}

		// Limits are half-extents around the world origin, so with outerLimits.x of 20 a position
		// x of -21 triggers the reset.
		if(Mathf.Abs(transform.position.x) > Map.Current.outerLimits.x || Mathf.Abs(transform.position.y) > Map.Current.outerLimits.y)
		{
			toaster.ResetPositionToSpawn();
			toaster.rb2d.velocity = Vector2.zero;
		}
	}
}
