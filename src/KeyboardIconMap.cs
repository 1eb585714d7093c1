/*
 * Maps keyboard keys to icon entries. Keys listed in specialKeys use their stored glyph and
 * background shape, while any other key gets a plain Key background and a readable name built from
 * its KeyCode. The two colour fields are read by the look table for every keyboard icon.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Rewired;

[CreateAssetMenu(menuName = "Scriptable Assets/Input/Icons/Keyboard Icon Map")]
public class KeyboardIconMap : ScriptableObject
{
    public Color bagroundColors;
    public Color fontColors;
    public List<InputKeyIcon> specialKeys = new List<InputKeyIcon>();

    public void OrderByKeycodes()
    {
        // OrderBy is a stable sort, so entries sharing a keyCode keep their relative order, and
        // GetInputKeyIcon still returns the same one.
        specialKeys = specialKeys.OrderBy(x => (int)x.keyCode).ToList();
        Debug.Log("List reordered!");
    }

    /// <summary>
    /// The first listed entry for the key wins.
    /// </summary>
    public InputKeyIcon GetInputKeyIcon(KeyCode keyCode)
    {
        for (int i = 0; i < specialKeys.Count; i++)
        {
            if (specialKeys[i].keyCode == keyCode)
            {
                return specialKeys[i];
            }
        }
        return new InputKeyIcon
        {
            keyCode = keyCode,
            content = new InputGlyph(InputGlyph.InputGlyphMode.Text, GetNiceKeycodeName(keyCode)),
            backgroundType = InputBackgroundType.Key
        };
    }

    /// <summary>
    /// Strips the enum prefix: Alpha1 becomes "1", Keypad5 becomes "5" and KeypadEnter becomes
    /// "Enter", while Space stays "Space".
    /// </summary>
    public string GetNiceKeycodeName(KeyCode keyCode)
    {
        string keycodeString = keyCode.ToString();
        if (keycodeString.StartsWith("Alpha"))
        {
            return keycodeString.Substring(5);
        }
        else if (keycodeString.StartsWith("Keypad"))
        {
            return keycodeString.Substring(6);
        }
        return keycodeString;
    }
}
