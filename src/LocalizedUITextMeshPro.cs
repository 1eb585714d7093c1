/*
 * Puts GetText's result into this GameObject's TextMeshProUGUI component, which Awake looks up
 * once.
 */
using UnityEngine;

public class LocalizedUITextMeshPro : LocalizedComponent {

	TMPro.TextMeshProUGUI textMesh;

	void Awake()
	{
		textMesh = GetComponent<TMPro.TextMeshProUGUI>();
	}

	public override void ApplyText()
	{
		textMesh.text = GetText();
	}
}
