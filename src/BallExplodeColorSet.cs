using System;
using UnityEngine;

/// <summary>
/// The colours of a ball explosion for one team.
/// </summary>
[Serializable]
public class BallExplodeColorSet
{
	public ParticleSystem.MinMaxGradient smoke;
	public ParticleSystem.MinMaxGradient trail;
	public Color lightColor = Color.white;
}
