/*
 * Colours a particle system to match the toaster's current colour and scales its emission rate by
 * how far the slot button is pressed. The colour is set once in Awake and again whenever the
 * toaster reports that setup is complete.
 */
using UnityEngine;

public class Reactor : MonoBehaviour {
	public Toaster toaster;
	public ToasterSlotButton toasterSlotButton;

	[Header("Parameters")]
	public float rateOverTime;

	[Space]
	public ParticleSystem.MinMaxGradient	redGradient;
	public ParticleSystem.MinMaxGradient	blueGradient;
	public ParticleSystem.MinMaxGradient	greenGradient;
	public ParticleSystem.MinMaxGradient	yellowGradient;

	ParticleSystem		particle;
	ParticleSystem.MainModule		main;
	ParticleSystem.EmissionModule	emission;

	void Awake() {
		particle = GetComponent<ParticleSystem>();
		emission = particle.emission;
		// The module structs write through to the particle system, so later changes to these
		// cached copies take effect.
		main = particle.main;

		SetColor();
		// The subscription follows the first SetColor, so a setup finished later still recolours;
		// OnDestroy removes it again.
		toaster.OnSetupComplete += SetColor;
	}

	void OnDestroy() {
		toaster.OnSetupComplete -= SetColor;
	}

	public void SetColor() {
		// A colour outside these four cases leaves the start colour unchanged.
		switch(toaster.currColor) {
			case ToasterColor.Red:		main.startColor = redGradient;		break;
			case ToasterColor.Blue:		main.startColor = blueGradient;		break;
			case ToasterColor.Green:	main.startColor = greenGradient;	break;
			case ToasterColor.Yellow:	main.startColor = yellowGradient;	break;
		}
	}

	void Update() {
		// Example: PressProgress 0.5 with rateOverTime 40 emits 20 particles per second.
		emission.rateOverTime = toasterSlotButton.PressProgress * rateOverTime;
	}
}
