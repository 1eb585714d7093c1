/*
 * Stores the icon entries for one controller as a ScriptableObject asset. Entries are keyed by
 * identifierID, and the asset is tagged with a GUID string that the look table compares against a
 * joystick's hardware GUID or its template GUIDs.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "Scriptable Assets/Input/Icons/Controller Icon Map")]
public class ControllerIconMap : ScriptableObject
{
    public bool isTemplate = false;
    public string GUID;
    public List<InputControllerIcon> inputIcons = new List<InputControllerIcon>();

    public InputControllerIcon GetInputControllerIcon(int id)
    {
        // Linear scan in which the first entry with a matching id wins.
        for (int i = 0; i < inputIcons.Count; i++)
        {
            if (inputIcons[i].identifierID == id)
            {
                return inputIcons[i];
            }
        }
        // Unknown ids get a grey round placeholder with a blank text glyph and empty set, which
        // callers check so they can fall back to another map.
        return new InputControllerIcon
        {
            backgroundColor = new Color(0.35f, 0.35f, 0.35f, 1f),
            glyphColor = Color.white,
            glyph = new InputGlyph(InputGlyph.InputGlyphMode.Text, " "),
            backgroundType = InputBackgroundType.GamepadRound,
            empty = true
        };
    }
}
