using UnityEngine;

/// <summary>
/// Contain a glyph, background. To use the Icon with format TMPro, get the textMeshFormat.
/// </summary>
public struct InputIconLook
{
    /// <summary>
    /// Not serializable, unlike the structs below, so Unity does not save it.
    /// </summary>
    public Color backgroundColor;
    public Sprite background;
    public Color glyphColor;
    public Font font;
    public string text;
}

/// <summary>
/// Allow to retrieve from the InputControllerIconManager from either the controller map, the player and its input action or the key binding
/// </summary>
#region Struct
[System.Serializable]
public struct InputControllerIcon
{
    /// <summary>
    /// See GameProgressionManager.ControllerMapIdentifier.
    /// </summary>
    public int identifierID;
    /// <summary>
    /// Serializable, so Unity saves these fields by name. Renaming one drops its stored value.
    /// </summary>
    public InputBackgroundType backgroundType;
    public Color backgroundColor;
    public InputGlyph glyph;
    public Color glyphColor;
    /// <summary>
    /// A separate flag marks an unused slot, since a default struct still carries valid enum
    /// values.
    /// </summary>
    public bool empty;
}

[System.Serializable]
public struct InputKeyIcon
{
    /// <summary>
    /// One entry per key. A second entry for the same KeyCode is just another element.
    /// </summary>
    public KeyCode keyCode;
    public InputBackgroundType backgroundType;
    public InputGlyph content;
}
#endregion
