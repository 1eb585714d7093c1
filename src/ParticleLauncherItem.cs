/*
 * One particle system and the burst size ParticleLauncher emits from it on each explosion.
 */
using System;
using UnityEngine;

[Serializable]
public class ParticleLauncherItem
{
	public ParticleSystem particleSystem;
	public int numberToEmit = 10;

	public void EmitItem()
	{
		particleSystem.Emit(numberToEmit);
	}
}
