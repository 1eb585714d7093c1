using UnityEngine;

public class LocalizedUIText : LocalizedComponent {

	UnityEngine.UI.Text t;

	void Awake()
	{
		t = GetComponent<UnityEngine.UI.Text>();
	}

	public override void ApplyText()
	{
		t.text = GetText();
	}
}
