/*
 * Shows the input icon and label for one menu action, chosen by navIconType, while its menu is
 * current or when it has no menu. Each frame it maps the type to an action and picks a player
 * index. It redraws the icon only when the player or action has changed, then sets the default,
 * custom-localized or custom label.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using TMPro;

public class NavigationIconHint : MonoBehaviour
{
    public Menu menu;
    public InputIconView icon;
    public TextMeshProUGUI text;
    public NavIconType navIconType;
    public enum NavIconType
    {
        Back,
        Continue,
        SlowMotion,
        SkipReplay,
        MenuSubmit,
    }

    /// <summary>
    /// Both start at -1, so the first active Update always draws the icon.
    /// </summary>
    private int lastPlayer = -1, lastAction = -1;

    private const string localizedBack = "menu_nav_back";
    private const string localizedSubmit = "menu_nav_ok";
    private const string localizedContinue = "menu_nav_continue";
    public string customLocalizedText = "";     //Overwrite the previous texts.
    public string customText = "";              //Overwrite the previous 2 texts, but not the custom localized one.
    
    
    private Player rePlayer;
    //Changes the button icon depending on the last player input, if they're using keyboard or gamepad.
    public bool playingGamepadsFirst;

    public bool ActiveInput => isActiveAndEnabled &&
        (menu == null || (menu != null && menu == Menu.Current)) ;
    //Menu active = (no menu assigned || part of the menu) && it's enabled

    private void OnEnable()
    {
        // Update reads Rewired players, so it is run here only once ReInput is ready.
        if (ReInput.isReady)
            Update();
    }

    private void Update()
    {
        // Hides the icon once on becoming inactive and shows it once on becoming active again.
        // While inactive, the rest of Update is skipped.
        if (!ActiveInput && !icon.Hidden) { icon.Hide(); text.text = ""; return; }
        else if (ActiveInput && icon.Hidden) icon.Show();
        else if (!ActiveInput) return;

        // MenuSubmit is the fallback, used by the MenuSubmit type and any type the switch does not
        // list.
        int action = MyInputs.MenuSubmit;

        switch (navIconType)
        {
            case NavIconType.Back:
                action = MyInputs.MenuCancel;
                break;
            case NavIconType.Continue:
                action = MyInputs.MenuStart;
                break;
            case NavIconType.SlowMotion:
                action = MyInputs.SlowMotionReplay;
                break;
            case NavIconType.SkipReplay:
                action = MyInputs.SkipReplay;
                break;
            default:
                break;
        }

        //Check which is the player playing
        int player = RewiredHandler.LastPlayerPress;

        // When set, the first playing player who has at least one joystick replaces the last
        // player to press. If no player has a joystick, the last presser stays.
        if (playingGamepadsFirst)
        {
            for (int i = 0; i < ReInput.players.playerCount; i++)
            {
                rePlayer = ReInput.players.GetPlayer(i);
                if (rePlayer.isPlaying && rePlayer.controllers.joystickCount > 0)
                {
                    player = i;
                    break;
                }
            }
        }

        //line up players with icons: 4 -> P5, 5 -> Keyboard
        if (player == 5) player = 4;
        // For MenuSubmit and Continue, an index of 4 or 5 ends as 5. For Back, SlowMotion and
        // SkipReplay, an index of 5 ends as 4.
        if (action == MyInputs.MenuSubmit && player == 4) player = 5;
        if (action == MyInputs.MenuStart && player == 4) player = 5;      //Display keyboard icons

        // The icon is redrawn only on a change, so the look table is not called every frame.
        if (player != lastPlayer || action != lastAction)
        {
            icon.lookTable.DisplayInputIcon(icon, player, action);
            lastPlayer = player;
            lastAction = action;
        }

        string localized = "";
        
        switch (navIconType)
        {
            case NavIconType.Back:
                localized = Localization.GetText(localizedBack);
                break;
            case NavIconType.Continue:
                localized = Localization.GetText(localizedContinue);
                break;
            case NavIconType.MenuSubmit:
                localized = Localization.GetText(localizedSubmit);
                break;
            default:
                break;
        }

        // A custom localized key wins over custom text, and either one replaces the type's default
        // label. SlowMotion and SkipReplay have no default, so without a custom value their label
        // is empty.
        if(customLocalizedText != "")
        {
            localized = Localization.GetText(customLocalizedText);
        }
        else if(customText != "")
        {
            localized = customText ;
        }
        text.text = localized;
    }
}
