using UnityEngine;

public class LocalizedUITextMeshPro : LocalizedComponent {

	TMPro.TextMeshProUGUI t;

	void Awake()
	{
		t = GetComponent<TMPro.TextMeshProUGUI>();
	}

	public override void ApplyText()
	{
		t.text = GetText();
	}
}
