/*
 * Shows the slider's value times 100, rounded, each frame; 0.456 shows 46.
 */
using UnityEngine;
using TMPro;

public class UISliderNumberDisplay : MonoBehaviour
{
	public TextMeshProUGUI text;
	public UnityEngine.UI.Slider slider;

	void Update()
	{
		text.text = Mathf.RoundToInt(slider.value * 100).ToString();
	}
}
