/*
 * Portal variant that alternates between two portal sets. Firing the ball enables the set on a
 * random side and disables the ground and ceiling colliders. Once swapDuration has elapsed while
 * that set is shown and no object is inside its portals, the set is disabled, the colliders return
 * and the other side is enabled 2 s later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MatchVariantPortal : MatchVariant
{
	[Header("Portal Variant")]
	public PortalSet[] portalSets = new PortalSet[2];
	public float swapDuration = 10f;
	public float portalsAppearDelay = 1f;
	
	private int side;
	private float timer;

	public void Update()
	{
		if (!IsCurrent || ReplayMaster.Replaying)
		{
			return;
		}
		
		// The timer only counts while the side's first portal is active, so the 2 s gap is not
		// counted.
		if (portalSets[side].portals[0].gameObject.activeSelf)
		{
			timer += Time.deltaTime;
		}
		if (timer >= swapDuration && CheckEmptyPortals())
		{
			StopAllCoroutines();
			StartCoroutine(ChangeSetTimer());
			timer = 0f;
		}
	}

	private IEnumerator ChangeSetTimer()
	{
		DisablePortalSet();
		SetGroundAndCeilingActive(true);
		side = 1 - side;
		yield return new WaitForSeconds(2f);
		EnablePortalSet();

	}

	public override void StartVariant()
	{
		base.StartVariant();
		Match.FireBall += EnablePortalSet;
		// Rounding Random.value gives 0 or 1.
		this.side = Mathf.RoundToInt(UnityEngine.Random.value);
	}

	public override void StopVariant()
	{
		StopAllCoroutines();
		timer = 0;
		for (int i = 0; i < portalSets.Length; i++)
		{
			portalSets[i].DisableSetIntant();
		}
		SetGroundAndCeilingActive(true);
		Match.FireBall -= EnablePortalSet;
		base.StopVariant();
	}

	public void EnablePortalSet()
	{
		portalSets[side].EnableSet();
		SetGroundAndCeilingActive(false);
	}
	
	public void DisablePortalSet()
	{
		portalSets[side].DisableSet();
	}

	private void SetGroundAndCeilingActive(bool active)
	{
		if (MatchTerrain.Current == null) return;
		MatchTerrain.Current.groundCollider.enabled = active;
		MatchTerrain.Current.ceilingCollider.enabled = active;
	}

	private bool CheckEmptyPortals()
	{
		for (int i = 0; i < portalSets[this.side].portals.Length; i++)
		{
			if(portalSets[this.side].portals[i].teleporter.ObjectsInsidePortalCount() > 0) return false;
		}
		return true;
	}
}
