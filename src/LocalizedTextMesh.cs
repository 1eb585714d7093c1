/*
 * Writes GetText() into the TextMesh on the same object, cached in Awake, so ApplyText must run
 * after Awake.
 */
using UnityEngine;

public class LocalizedTextMesh : LocalizedComponent
{
    private TextMesh textMesh;
    void Awake()
    {
        textMesh = GetComponent<TextMesh>();
    }

    public override void ApplyText()
    {
        textMesh.text = GetText();
    }
}
