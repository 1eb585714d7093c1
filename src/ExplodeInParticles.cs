/*
 * Plays an explosion: it can move to a follow target, then raises the particle launcher's event,
 * hides each collected hideable, plays a sound and shakes the camera. Hideables are gathered once
 * in Start, so Explode relies on Start having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplodeInParticles : MonoBehaviour {
	[Header("Explosion")]
	public ParticleLauncher explosion;
	public AudioSetPlayer SFX;
	public MonoBehaviour[] hideableObjects;

	[HideInInspector]
	public List<IHideable> hideables;

	[Header("Position On Explosion")]
	public Transform followTarget;

	[Header("Camera Shake")]
	public bool shakeCamera;
	[Range(0,1.5f)]
	public float camShakeForce = 0.5f;

	void Start()
	{
		SetHideables();
	}

	void SetHideables()
	{
		hideables = new List<IHideable>();
		foreach(MonoBehaviour mb in hideableObjects)
		{
			// Entries that are null or do not implement IHideable are skipped without error.
			if(mb != null && mb is IHideable)
			{
				hideables.Add((IHideable)mb);
			}
		}
	}

	public void Explode()
	{
		if(followTarget != null) {
			transform.position = followTarget.position;
		}

		if(explosion != null) {
			explosion.OnExplode.Raise();
		}

		foreach(IHideable h in hideables)
		{
			h.Hide();
		}

		if(SFX != null) {
			SFX.Play();
		}

		if(shakeCamera) {
			CameraShake.RemoteShake(camShakeForce);
		}
	}
}
