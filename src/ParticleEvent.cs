using System;
using UnityEngine;

/// <summary>
/// One particle effect an animation event can set off: a burst (Explode) or the system's own
/// steady emission (ConstantRate).
/// </summary>
[Serializable]
public class ParticleEvent
{
	public ParticleSystem particles;
	public ParticleEventMode mode;
	public int emitCount = 10;

	public void TriggerEvent()
	{
		if (mode == ParticleEventMode.Explode)
			particles.Emit(emitCount);
		else
			particles.Play();
	}
}
