/*
 * Puts GetText's result into this GameObject's Text component, found once in Awake.
 */
using UnityEngine;

public class LocalizedUIText : LocalizedComponent {

	UnityEngine.UI.Text text;

	void Awake()
	{
		text = GetComponent<UnityEngine.UI.Text>();
	}

	public override void ApplyText()
	{
		text.text = GetText();
	}
}
