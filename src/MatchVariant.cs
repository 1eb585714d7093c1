/*
 * Base for match variants, each registered in the static VariantSet. StartVariant makes the
 * instance Current, applies its default-option flags to the handler, terrain and doors, shows its
 * container and starts modifiers. StopVariant clears Current, hides the container, restores the
 * classic options and teleports toasters to spawn. Subclasses override both and call the base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class MatchVariant : MonoBehaviour
{
	public static MatchVariant Current;
	public bool IsCurrent => this == Current;
	
	[Header("Basic Options")]
	public GameObject mainContainer;
	public AnimVisibleState dome;
	public AnimVisibleState defaultCeiling;
	public float serveDelay;

	[Header("Modifiers")]
	public VariantModifiers modifiers;
	
	[Header("Probabilities")]
	public Variants.ProbaBlock probabilities;

	public bool defaultGroundSlab = true;
	public bool defaultBall = true;
	public bool defaultLauncherButton = true;
	public bool defaultLauncherTube = true;
	public bool defaultDoors = true;
	[Range(0.0f, 1f)]
	public float doorOpening = 0.5f;
	public bool displayTutorials = true;

	public static List<MatchVariant> VariantSet = new List<MatchVariant>();

	/// <summary>
	/// The Contains check keeps VariantSet free of duplicates, and the container stays hidden until
	/// StartVariant.
	/// </summary>
	protected virtual void Awake()
	{
		if (!VariantSet.Contains(this))
		{
			VariantSet.Add(this);
		}
		if (probabilities != null)
		{
			probabilities.variant = this;
		}
		if (mainContainer != null)
		{
			mainContainer.SetActive(false);
		}
	}

	protected virtual void OnDestroy()
	{
		VariantSet.Remove(this);
	}
	
	/// <summary>
	/// Disabling the running variant stops it, so the shared options are restored rather than left
	/// in its state.
	/// </summary>
	protected virtual void OnDisable()
	{
		if (Current == this)
		{
			StopVariant();
		}
	}

	public virtual void StartVariant()
	{
		// Set first, so IsCurrent already holds for subclass code that runs after the base call.
		Current = this;

		// set default options on
		MatchVariantHandler.SetActiveDefaultBall(defaultBall);
		MatchVariantHandler.SetActiveDefaultLauncherButton(defaultLauncherButton);
		MatchVariantHandler.SetActiveDefaultLauncherTube(defaultLauncherTube);
		MatchTerrain.SetClassicSlabActive(defaultGroundSlab);
		MatchTerrain.SetDefaultCeilingVisible(defaultCeiling);
		MatchTerrain.SetDomeVisible(dome);
		DoorButton.SetAllVisible(defaultDoors, true);
		Doors.SetAllVisible(defaultDoors);
		
		if (mainContainer != null)
		{
			mainContainer.SetActive(true);
		}

		modifiers.Start(probabilities.totalPlayCount);

		// The door opening is applied now, then again by SetDoorsPosition after one frame and
		// after a further 0.1 s.
		if (defaultDoors)
		{
			Doors.SetPositions(doorOpening);
			StartCoroutine(SetDoorsPosition());
		}
	}


	public virtual void StopVariant()
	{
		Current = null;
		StopAllCoroutines();
		
		// GetNextPossibleVariants returns 1, so this always stores 1.
		MatchVariantHandler.NextPossibleVariants = GetNextPossibleVariants();
		if (mainContainer != null)
		{
			mainContainer.SetActive(false);
		}
		
		MatchVariantHandler.SetActiveDefaultBall(true);
		MatchVariantHandler.SetActiveDefaultLauncherButton(true);
		MatchVariantHandler.SetActiveDefaultLauncherTube(true);
		VariantModifiers.UnscaleEverything();
		MatchTerrain.SetClassicSlabActive(true);
		MatchTerrain.SetDefaultCeilingVisible(AnimVisibleState.On);
		MatchTerrain.SetDomeVisible(AnimVisibleState.Off);
		DoorButton.SetAllVisible(true, true);
		Doors.SetAllVisible(true);
		Doors.SetPositions(0.3f);

		Toaster.TeleportAllToSpawn();
	}

	private IEnumerator SetDoorsPosition()
	{
		yield return null;
		Doors.SetPositions(doorOpening);
		yield return new WaitForSeconds(0.1f);
		Doors.SetPositions(doorOpening);
	}
	
	/// <summary>
	/// Invokes Callback after serveDelay seconds; StopVariant's StopAllCoroutines cancels a pending
	/// call.
	/// </summary>
	public void LaunchServeTimer(UnityAction Callback)
	{
		StartCoroutine(ServeTimer(Callback));
	}
	
	private IEnumerator ServeTimer(UnityAction AfterDelay)
	{
		yield return new WaitForSeconds(serveDelay);
		AfterDelay?.Invoke();
	}

	public int GetNextPossibleVariants()
	{
		return 1;
	}
}
