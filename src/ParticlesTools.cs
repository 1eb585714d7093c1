/*
 * Lets events set a particle system's emission rate, defaulting to this object's system.
 */
using UnityEngine;

public class ParticlesTools : MonoBehaviour
{
	public ParticleSystem particles;

	void Awake()
	{
		if (particles == null)
			particles = GetComponent<ParticleSystem>();
	}

	public void SetRateOverTime(float rate)
	{
		// The module is a handle; assigning its rate writes through to the system.
		ParticleSystem.EmissionModule emission = particles.emission;
		emission.rateOverTime = rate;
	}
}
