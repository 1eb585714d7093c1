/*
 * Defines the data that describes an input icon and the UI component that draws it. InputGlyph
 * holds the glyph text and how that text is produced, InputBackgroundTheme maps each
 * InputBackgroundType to a sprite, and InputIconView renders an InputIconLook as a background
 * Image with a Text overlay. After setting the material, sprite and text, the view sizes the image
 * to the sprite's aspect ratio and insets the text to the sprite's nine-slice borders.
 */
using UnityEngine;
using UnityEngine.UI;

#region Enums

/// <summary>
/// Each value maps to one sprite field through InputBackgroundTheme.GetBackground.
/// </summary>
public enum InputBackgroundType
{
    Key,
    KeyLarge,   // LShift, LControl & LAlt
    KeySpace,
    KeyEnter,
    MouseLeft,
    MouseRight,
    MouseMiddle,
    GamepadRound,
    GamepadRoundedRect,
    GamepadStick,
    GamepadStickX,   // Left or Right
    GamepadStickY,   // Up or Down
    GamepadLeftTrigger,
    GamepadRightTrigger,
    GamepadLeftButton,
    GamepadRightButton,
    GamepadDPad,
    GamepadDPadLeft,
    GamepadDPadRight,
    GamepadDPadDown,
    GamepadDPadUp,
    GamepadDPadX,   // Left or Right
    GamepadDPadY    // Up or Down
}
#endregion

[System.Serializable]
public struct InputGlyph
{
    /// <summary>
    /// The look table treats Default as text it derives itself (a key name or element name),
    /// FontIcon as text drawn with the icon font, and Text as text used exactly as written.
    /// </summary>
    public enum InputGlyphMode
    {
        Default,
        Text,
        FontIcon
    }
    public InputGlyphMode glyphMode;
    public string text;

    public InputGlyph(InputGlyphMode _mode, string _text)
    {
        glyphMode = _mode;
        text = _text;
    }    
}

[System.Serializable]
public struct InputBackgroundTheme
{
    public Sprite key;
    public Sprite keyLarge;
    public Sprite keySpace;
    public Sprite keyEnter;
    public Sprite mouseLeft;
    public Sprite mouseRight;
    public Sprite mouseMiddle;
    public Sprite gamepadRound;
    public Sprite gamepadRoundedRect;
    public Sprite gamepadStick;
    public Sprite gamepadStickX;
    public Sprite gamepadStickY;
    public Sprite gamepadLeftTrigger;
    public Sprite gamepadRightTrigger;
    public Sprite gamepadLeftButton;
    public Sprite gamepadRightButton;
    public Sprite gamepadDPad;
    public Sprite gamepadDPadLeft;
    public Sprite gamepadDPadRight;
    public Sprite gamepadDPadDown;
    public Sprite gamepadDPadUp;
    public Sprite gamepadDPadX;
    public Sprite gamepadDPadY;

    /// <summary>
    /// Returns null for a value missing from the switch, and an unassigned field also yields null;
    /// either way ApplyInputIcon then stops before resizing.
    /// </summary>
    public Sprite GetBackground(InputBackgroundType _type)
    {
        switch (_type)
        {
            case InputBackgroundType.Key:
                return key;
            case InputBackgroundType.KeyLarge:
                return keyLarge;
            case InputBackgroundType.KeySpace:
                return keySpace;
            case InputBackgroundType.KeyEnter:
                return keyEnter;
            case InputBackgroundType.MouseLeft:
                return mouseLeft;
            case InputBackgroundType.MouseRight:
                return mouseRight;
            case InputBackgroundType.MouseMiddle:
                return mouseMiddle;
            case InputBackgroundType.GamepadRound:
                return gamepadRound;
            case InputBackgroundType.GamepadRoundedRect:
                return gamepadRoundedRect;
            case InputBackgroundType.GamepadStick:
                return gamepadStick;
            case InputBackgroundType.GamepadStickX:
                return gamepadStickX;
            case InputBackgroundType.GamepadStickY:
                return gamepadStickY;
            case InputBackgroundType.GamepadLeftTrigger:
                return gamepadLeftTrigger;
            case InputBackgroundType.GamepadRightTrigger:
                return gamepadRightTrigger;
            case InputBackgroundType.GamepadLeftButton:
                return gamepadLeftButton;
            case InputBackgroundType.GamepadRightButton:
                return gamepadRightButton;
            case InputBackgroundType.GamepadDPadLeft:
                return gamepadDPadLeft;
            case InputBackgroundType.GamepadDPadRight:
                return gamepadDPadRight;
            case InputBackgroundType.GamepadDPad:
                return gamepadDPad;
            case InputBackgroundType.GamepadDPadUp:
                return gamepadDPadUp;
            case InputBackgroundType.GamepadDPadDown:
                return gamepadDPadDown;
            case InputBackgroundType.GamepadDPadX:
                return gamepadDPadX;
            case InputBackgroundType.GamepadDPadY:
                return gamepadDPadY;
        }
        return null;
    }
}

public class InputIconView : MonoBehaviour, IHideable
{
    public Image image;
    public AspectRatioFitter ratioFitter;
    public Text text;

    public AspectRatioFitter.AspectMode aspectMode = AspectRatioFitter.AspectMode.FitInParent;

    private bool hidden = false;
    public bool Hidden { get { return hidden; } }
    
    public RewiredIconLookTable lookTable;
    public bool alwaysOnTop = false;
    private Material bgMaterial;
    /// <summary>
    /// Remembers a failed Resources.Load, so a missing material is not looked up again on every
    /// ApplyInputIcon.
    /// </summary>
    private bool bgMaterialNotFound;

    public XBoxInput defaultGamepadIcon;

    private void Reset()
    {
        GrabComponents();
    }

    /// <summary>
    /// Material, sprite and text are applied first. Without a sprite, the aspect and border steps
    /// are skipped, because both divide by the sprite rect.
    /// </summary>
    public void ApplyInputIcon(InputIconLook _look)
    {
        ApplyOverlayMaterial();
        image.sprite = _look.background;
        image.color = _look.backgroundColor;

        text.font = _look.font;
        text.color = _look.glyphColor;
        text.text = _look.text;

        // Best fit between sizes 0 and 300 lets the glyph scale to whatever box
        // FitTextBoxToSpriteBorders leaves it.
        text.resizeTextForBestFit = true;
        text.resizeTextMinSize = 0;
        text.resizeTextMaxSize = 300;
        text.alignment = TextAnchor.MiddleCenter;
        if (image.sprite == null)
        {
            return;
        }
        ResizeImageToSpriteRatio();
        FitTextBoxToSpriteBorders();
    }

    public void SetDefaultGamepadIcon(XBoxInput _icon)
    {
        defaultGamepadIcon = _icon;
    }

    public void Hide()
    {
        SetVisible(false);
    }

    public void Show()
    {
        SetVisible(true);
    }

    /// <summary>
    /// Only the Image and Text renderers are toggled, so the GameObject and its scripts stay
    /// active; hidden lets the look table decide whether to call Show again.
    /// </summary>
    public void SetVisible(bool visible)
    {
        hidden = !visible;
        if (image != null)
        {
            image.enabled = visible;
        }
        if (text != null)
        {
            text.enabled = visible;
        }
    }

    private void ApplyOverlayMaterial()
    {
        // The name comparison skips reloading once the wanted material is already on the image.
        // Resources.Load finds the material by this name in a Resources folder.
        string materialName = alwaysOnTop ? "UISpriteOverlay" : "SpriteColorOverlay";
        if (image.material.name != materialName && !bgMaterialNotFound)
        {
            bgMaterial = Resources.Load<Material>(materialName);
            bgMaterialNotFound = bgMaterial == null;
            if (!bgMaterialNotFound)
            {
                image.material = bgMaterial;
            }
        }
    }

    private void GrabComponents()
    {
        image = GetComponentInChildren<Image>();
        text = GetComponentInChildren<Text>();
        if (image != null)
        {
            ratioFitter = image.gameObject.GetComponent<AspectRatioFitter>();
            if (ratioFitter == null)
            {
                // ResizeImageToSpriteRatio relies on this fitter, but it is only created when
                // Reset runs GrabComponents.
                ratioFitter = image.gameObject.AddComponent<AspectRatioFitter>();
            }
        }
    }

    private void ResizeImageToSpriteRatio()
    {
        PointsToAnchor(image.rectTransform);
        image.type = Image.Type.Simple;
        image.preserveAspect = true;
        // Example: a 200×100 sprite rect gives a ratio of 2.
        var spriteRatio = (image.sprite.rect.width / image.sprite.rect.height);
        // Passing through None means the assignment below always changes the value, even when
        // aspectMode equals the fitter's current mode.
        ratioFitter.aspectMode = AspectRatioFitter.AspectMode.None;
        ratioFitter.aspectMode = aspectMode;
        ratioFitter.aspectRatio = spriteRatio;
    }

    private void FitTextBoxToSpriteBorders()
    {
        Vector2 minAnchor = Vector2.zero;
        Vector2 maxAnchor = Vector2.one;
        // Sprite.border is ordered (left, bottom, right, top). A border of (20, 10, 20, 10) on a
        // 100×50 rect gives anchorMin (0.2, 0.2) and anchorMax (0.8, 0.8), so the text sits inside
        // the slice borders.
        minAnchor.x = image.sprite.border.x / image.sprite.rect.width;
        minAnchor.y = image.sprite.border.y / image.sprite.rect.height;
        maxAnchor.x = 1 - image.sprite.border.z / image.sprite.rect.width;
        maxAnchor.y = 1 - image.sprite.border.w / image.sprite.rect.height;
        text.rectTransform.anchorMin = minAnchor;
        text.rectTransform.anchorMax = maxAnchor;
        PointsToAnchor(text.rectTransform);
    }

    /// <summary>
    /// Zero offsets make the rect exactly fill its anchor box.
    /// </summary>
    public void PointsToAnchor(RectTransform rt)
    {
        rt.offsetMax = Vector2.zero;
        rt.offsetMin = Vector2.zero;
    }
}
