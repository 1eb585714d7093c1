/*
 * Each frame reads the team's score, lights that many LED renderers, and scales an optional
 * light's intensity while sliding it along x toward the last lit LED.
 */
using UnityEngine;

public class DisplayPoints : MonoBehaviour {

	public PlayerTeam team;

	public Material offMaterial, onMaterial;

	public MeshRenderer[] leds;

	public float maxLightIntensity = 4;
	public Light ledLight;

	int lastValue;
	Vector3 lightPos;

	public UnityEngine.Events.UnityAction OnPointsChange;

	void Update() {
		int displayValue = Match.GetScore(team);
		for(int i=0; i<leds.Length; i++) {
			leds[i].material = i < displayValue ? onMaterial : offMaterial;
		}
		if(ledLight != null) {
			// Intensity is the lit fraction, capped at 1, times the maximum: 2 of 5 LEDs with a
			// maximum of 4 gives 0.4 × 4 = 1.6.
			ledLight.intensity = Mathf.Clamp01(displayValue/(1f*leds.Length)) * maxLightIntensity;
			lightPos = ledLight.transform.position;
			lightPos.x = leds.GetItemClamped(displayValue-1).transform.position.x;
			ledLight.transform.position = lightPos;
		}
	}
}
