/*
 * Applies the localized text to a TextMeshPro component cached in Awake.
 */
using UnityEngine;
using TMPro;

public class LocalizedTextMeshPro : LocalizedComponent {

	TextMeshPro textMesh;

	void Awake()
	{
		textMesh = GetComponent<TextMeshPro>();
	}

	public override void ApplyText()
	{
		textMesh.text = GetText();
	}
}
