/*
 * Turns an input binding or a raw input into an InputIconLook and applies it to an InputIconView.
 * The player/action overloads find the element map on the player's best controller, and the
 * private element-map overload dispatches on controller type to the keyboard, mouse or joystick
 * handler. Keyboard looks come from KeyboardIconMap. Gamepad looks come from controllerIconMaps,
 * matched first by hardware GUID and then by template, with view.defaultGamepadIcon in the
 * template map as the last fallback. Glyph mode chooses between the text and icon fonts, and a
 * view hidden for lack of a binding is shown again once a binding is found.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Rewired;

[CreateAssetMenu (menuName = "Scriptable Assets/Input/Icons/Icon Look Table")]
public class RewiredIconLookTable : ScriptableObject
{
    /// <summary>
    /// FindTemplateMap compares this string with each ControllerIconMap.GUID.
    /// </summary>
    private const string gamepadTemplateGUID = "83b427e4-086f-47f3-bb06-be266abd1ca5";
    public InputBackgroundTheme backgrounds;
    public Color mouseIconsColor;

    public Font glyphTextFont;
    public Font glyphIconsFont;

    [Header("Keyboard Icon Map")]
    public KeyboardIconMap keyboardIconMap;
    [Header("Controllers Icon Maps")]
    public List<ControllerIconMap> controllerIconMaps = new List<ControllerIconMap>();

    // Some rewired lists we want to recycle so we don't make new ones each time '
    // in case we do a lot of things with it in a lot of places for performance gain'
    private List<ActionElementMap> aemList = new List<ActionElementMap>(8);



    public void DisplayInputIcon(InputIconView view, int playerId, int actionId)
    {
        Player player = ReInput.players.GetPlayer(playerId);
        DisplayInputIcon(view, player, actionId);
    }
    public void DisplayInputIcon(InputIconView view, Player player, int actionId)
    {
        Controller controller = player.GetBestPlayerController();
        // When the action has no binding on that controller, the null element map makes the
        // private overload hide the view.
        ActionElementMap element = player.controllers.maps.GetFirstElementMapWithAction(controller, actionId, true);
        DisplayInputIcon(view, element);
    }
    public void DisplayInputIcon(InputIconView view, int playerID, int actionId, Pole axisPole)
    {
        Player player = ReInput.players.GetPlayer(playerID);
        // An id past the Rewired players has no binding to show.
        if (player == null)
        {
            view.Hide();
            return;
        }
        DisplayInputIcon(view, player, actionId, axisPole);
    }
    public void DisplayInputIcon(InputIconView view, Player player, int actionId, Pole axisPole)
    {
        Controller controller = player.GetBestPlayerController();
        // Only the first count entries of the reused aemList are valid. If no element contributes
        // to axisPole, nothing is applied and the view keeps its previous look.
        int count = player.controllers.maps.GetElementMapsWithAction(controller, actionId, true, aemList);
        for (int i = 0; i < count; i++)
        {
            if (aemList[i].axisContribution == axisPole)
            {
                DisplayInputIcon(view, aemList[i]);
                return;
            }
        }
    }

    private void DisplayInputIcon (InputIconView view, ActionElementMap aem)
    {
        if (aem == null)
        {
            view.Hide();
            return;
        }

        
        // A keyboard element with KeyCode.None matches none of these branches, so the view keeps
        // its old look.
        if (aem.controllerMap.controller.type == ControllerType.Keyboard && aem.keyCode != KeyCode.None)
        {
            DisplayInputIcon(view, aem.keyCode);
        }
        else if (aem.controllerMap.controller.type == ControllerType.Mouse)
        {
            // Mouse button element identifiers are offset by 3 from the InputMouseButton values
            DisplayInputIcon(view, (InputMouseButton)(aem.elementIdentifierId - 3));
        }
        else if (aem.controllerMap.controller.type == ControllerType.Joystick)
        {
            // The element's name becomes the label when the icon's glyph mode is Default.
            DisplayInputIcon(view, aem.controllerMap.controller as Joystick, aem.elementIdentifierId, aem.elementIdentifierName);
        }

        // Re-shows a view that an earlier lookup hid because no binding was found.
        if (view.Hidden && aem != null)
        {
            view.Show();
        }
    }

    

    /// <summary>
    /// Search for Xbox icons in the ScriptableObject related to the gamepad template
    /// </summary>
    public void DisplayInputIcon(InputIconView view, XBoxInput xBoxInput)
    {
        // The enum value, cast to int, is used as the identifierID; an id missing from the map
        // gives ControllerIconMap's grey placeholder.
        InputControllerIcon icon = FindTemplateMap().GetInputControllerIcon((int)xBoxInput);
        InputIconLook look = new InputIconLook();
        look.font = icon.glyph.glyphMode == InputGlyph.InputGlyphMode.FontIcon ? glyphIconsFont : glyphTextFont;
        look.text = icon.glyph.text;
        if (icon.glyph.glyphMode == InputGlyph.InputGlyphMode.Default)
        {
            // For Default glyphs, the enum name run through SplitCamelCase becomes the label.
            look.text = xBoxInput.ToString().SplitCamelCase();
        }
        look.background = backgrounds.GetBackground(icon.backgroundType);
        look.backgroundColor = icon.backgroundColor;
        look.glyphColor = icon.glyphColor;
        view.ApplyInputIcon(look);
    }

    /// <summary>
    /// Search for Xbox icons in the ScritableObject related to the assigned ControllerIconMap GUID
    /// </summary>
    public void DisplayInputIcon(InputIconView view, ControllerIconMap map, int actionId)
    {
        InputControllerIcon icon = map.GetInputControllerIcon(actionId);
        // An id missing from this map falls back to the template icon for the view's
        // defaultGamepadIcon. Unlike the other gamepad overloads, Default glyph text is not
        // replaced here.
        if (icon.empty)
        {
            icon = FindTemplateMap().GetInputControllerIcon((int)view.defaultGamepadIcon);
        }
        InputIconLook look = new InputIconLook();
        look.font = icon.glyph.glyphMode == InputGlyph.InputGlyphMode.FontIcon ? glyphIconsFont : glyphTextFont;
        look.text = icon.glyph.text;
        look.background = backgrounds.GetBackground(icon.backgroundType);
        look.backgroundColor = icon.backgroundColor;
        look.glyphColor = icon.glyphColor;
        view.ApplyInputIcon(look);
    }
    /// <summary>
    /// Display gamepad icon matching the specific element identifier ID and joystick (gamepad) hardware identifier or template
    /// </summary>
    public void DisplayInputIcon(InputIconView view, Joystick joystick, int elementID, string descriptiveName)
    {
        // Resolution order: an exact hardware map, then the last matching template map, then the
        // template icon for view.defaultGamepadIcon.
        InputControllerIcon icon = GetInputControllerIcon(joystick, elementID);
        if (icon.empty)
        {
            icon = FindTemplateMap().GetInputControllerIcon((int)view.defaultGamepadIcon);
        }
        InputIconLook look = new InputIconLook();
        look.font = icon.glyph.glyphMode == InputGlyph.InputGlyphMode.FontIcon ? glyphIconsFont : glyphTextFont;
        look.text = icon.glyph.text;
        if (icon.glyph.glyphMode == InputGlyph.InputGlyphMode.Default)
        {
            look.text = descriptiveName;
        }
        look.background = backgrounds.GetBackground(icon.backgroundType);
        look.backgroundColor = icon.backgroundColor;
        look.glyphColor = icon.glyphColor;
        view.ApplyInputIcon(look);
    }

    public void DisplayInputIcon (InputIconView view, InputMouseButton mouseButton)
    {
        InputIconLook look = new InputIconLook();
        // Any other button leaves background null, so ApplyInputIcon stops before resizing; the
        // icon has no text, so the sprite alone shows the button.
        switch (mouseButton)
        {
            case InputMouseButton.MouseLeft:
                look.background = backgrounds.GetBackground(InputBackgroundType.MouseLeft);
                break;
            case InputMouseButton.MouseRight:
                look.background = backgrounds.GetBackground(InputBackgroundType.MouseRight);
                break;
            case InputMouseButton.MouseMiddle:
                look.background = backgrounds.GetBackground(InputBackgroundType.MouseMiddle);
                break;
        }
        look.text = "";
        look.font = glyphTextFont;
        look.backgroundColor = mouseIconsColor;
        look.glyphColor = Color.white;

        view.ApplyInputIcon(look);
    }

    public void DisplayInputIcon(InputIconView view, KeyCode key)
    {
        InputKeyIcon keyIcon = keyboardIconMap.GetInputKeyIcon(key);
        InputIconLook look = new InputIconLook();
        // Special keys keep their stored glyph, except that Default glyphs are replaced by the
        // readable key name.
        look.font = keyIcon.content.glyphMode == InputGlyph.InputGlyphMode.FontIcon ? glyphIconsFont : glyphTextFont;
        look.text = keyIcon.content.text;
        if (keyIcon.content.glyphMode == InputGlyph.InputGlyphMode.Default)
        {
            look.text = keyboardIconMap.GetNiceKeycodeName(keyIcon.keyCode);
        }

        look.backgroundColor = keyboardIconMap.bagroundColors;
        look.glyphColor = keyboardIconMap.fontColors;
        look.background = backgrounds.GetBackground(keyIcon.backgroundType);
        view.ApplyInputIcon(look);
    }

    private ControllerIconMap FindTemplateMap()
    {
        // Returns the first map whose GUID equals the template GUID. If none matches, it logs an
        // error and returns a new map whose empty list gives the placeholder icon for every id.
        for (int i = 0; i < controllerIconMaps.Count; i++)
        {
            // We could add a check here to be sure there's only one gamepad template
            // because we assume it's most likely the only one that will exist.
            if (controllerIconMaps[i].GUID == gamepadTemplateGUID)
            {
                return controllerIconMaps[i];
            }
        }
        Debug.LogError("No Gamepad template found");
        return new ControllerIconMap();
    }

    private InputControllerIcon GetInputControllerIcon(Joystick joystick, int elementID)
    {
        // An exact hardwareTypeGuid match returns at once, even if a template map was recorded
        // earlier. Otherwise the last map whose GUID is a template the joystick implements is
        // used. Each map checked that is not a hardware match must hold a GUID string that parses,
        // because new Guid throws FormatException otherwise.
        int templateMapIndex = -1;
        // First we look for a perfect match on the GUID to the hardwareTypeGuid
        // Otherwise we fetch the Controller Template if existing
        for (int i = 0; i < controllerIconMaps.Count; i++)
        {
            if (controllerIconMaps[i].GUID == joystick.hardwareTypeGuid.ToString())
            {
                return controllerIconMaps[i].GetInputControllerIcon(elementID);
            }
            if (joystick.ImplementsTemplate(new Guid(controllerIconMaps[i].GUID)))
            {
                templateMapIndex = i;
            }
        }
        // We fallback to the last matching Controller Template found
        if (templateMapIndex >= 0)
        {
            return controllerIconMaps[templateMapIndex].GetInputControllerIcon(elementID);
        }
        // Empty InputControllerIcon, no match found
        return new InputControllerIcon
        {
            empty = true
        };
    }
}
