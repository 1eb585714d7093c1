/*
 * Each frame copies the slot button's press progress into the ghost color's intensity, and
 * switches particle emission to 10 per second above 0.1 progress and to zero below it.
 */
using UnityEngine;

public class ToastGhost : MonoBehaviour
{
	public ToastGhostColor color;
	public ParticleSystem particles;
    private ParticleSystem.EmissionModule emissionModule;
	public ToasterSlotButton slotButton;

	private void Update()
	{
		if (slotButton != null)
		{
			this.color.intensity = slotButton.PressProgress;
		
	       if(particles != null)
	       {
	          emissionModule = particles.emission;
	          if(slotButton.PressProgress > 0.1f)
	          {
	             // Emission is only rewritten when the rate is on the wrong side of zero, so it is
	             // not reset every frame.
	             if(emissionModule.rateOverTime.constant <= 0)
	             {
	                emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(10);
	                return;
	             }
	          }
	          if(slotButton.PressProgress < 0.1f)
	          {
	             if(emissionModule.rateOverTime.constant > 0)
	             {
	                emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(0);
	             }
	          }
	       }
		}
	}
}
