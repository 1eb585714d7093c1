using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Rewired;

/// <summary>
/// Keeps one persistent input handler built on Rewired. The first instance becomes current and
/// spawns the Rewired prefab as its child, and later instances destroy themselves. Start
/// initializes only the kept instance: it subscribes to controller disconnects, seeds
/// LastPlayerPress, remaps player 4's keyboard keys for the current layout and lets Escape alone
/// trigger player 5's MenuCancel. Every frame it records which player last pressed a button or
/// pushed the menu stick. Regaining focus reads the keyboard layout again and reapplies it.
/// </summary>
public class RewiredHandler : MonoBehaviour
{
    public static RewiredHandler current { get; private set; }

    /// <summary>
    /// Stays unchanged on frames where no player gives input.
    /// </summary>
    public static int LastPlayerPress { get; private set; }

    public GameObject rewiredPrefab;
    public UnityAction<int> OnActivePlayerUnplugged;

    private Player rePlayer;
    private Vector2 menuAxis;
    private ActionElementMap k2EscapeAEM;

    private void Awake()
    {
        if (current == null)
        {
            current = this;
            Instantiate(rewiredPrefab, Vector3.zero, Quaternion.identity, transform);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // Destroy is deferred to the end of the frame, so this guard keeps a duplicate from
        // subscribing to events or rewriting maps.
        if (current == this)
        {
            Init();
        }
    }

    private void Update()
    {
        LastPlayerPress = CheckPlayerPress();
    }

    private void OnApplicationFocus(bool focusStatus)
    {
        if (!focusStatus)
        {
            return;
        }
        GlobalOptions.keyboardLayout = GlobalOptions.GetKeyboardLayout();
        UpdateKeyboardLayout();
    }

    private void Init()
    {
        ReInput.ControllerDisconnectedEvent += OnControllerUnplugged;
        // Starts at 4, the same player whose keyboard keys UpdateKeyboardLayout remaps.
        LastPlayerPress = 4;

        UpdateKeyboardLayout();
        AddEscapeToK2();
    }

    public void AddEscapeToK2()
    {
        if (k2EscapeAEM == null)
        {
            GetK2AEM();
        }
        // With no modifier, Escape alone fires MenuCancel; RemoveEscapeFromK2 requires
        // Control+Escape instead. The mapping is looked up once and then reused from the cache.
        k2EscapeAEM.modifierKey1 = ModifierKey.None;
    }
    public void RemoveEscapeFromK2()
    {
        if (k2EscapeAEM == null)
        {
            GetK2AEM();
        }
        k2EscapeAEM.modifierKey1 = ModifierKey.Control;
    }

    private void GetK2AEM()
    {
        rePlayer = ReInput.players.GetPlayer(5);

        List<ActionElementMap> aems = new List<ActionElementMap>();
        // Searches keyboard 0's maps of player 5 for MenuCancel; if several entries use Escape,
        // the last one wins.
        rePlayer.controllers.maps.GetElementMapsWithAction(ControllerType.Keyboard, 0, MyInputs.MenuCancel, false, aems);
        ActionElementMap escapeAEM = null;

        foreach (ActionElementMap aem in aems)
        {
            if (aem.keyCode == KeyCode.Escape)
            {
                escapeAEM = aem;
            }
        }
        k2EscapeAEM = escapeAEM;
    }

    public void UpdateKeyboardLayout()
    {
        // AZERTY puts Left and menu-left on Q and menu-up on Z, and QWERTY uses A and W; any other
        // layout leaves the maps as they are.
        rePlayer = ReInput.players.GetPlayer(4);

        if (GlobalOptions.keyboardLayout == KeyboardLayout.AZERTY)
        {
            ChangeKeyboardButton(rePlayer, MyInputs.Left, KeyCode.Q);
            ChangeKeyboardAxisButton(rePlayer, MyInputs.MenuNavX, Pole.Negative, KeyCode.Q);
            ChangeKeyboardAxisButton(rePlayer, MyInputs.MenuNavY, Pole.Positive, KeyCode.Z);
        }
        else if (GlobalOptions.keyboardLayout == KeyboardLayout.QWERTY)
        {
            ChangeKeyboardButton(rePlayer, MyInputs.Left, KeyCode.A);
            ChangeKeyboardAxisButton(rePlayer, MyInputs.MenuNavX, Pole.Negative, KeyCode.A);
            ChangeKeyboardAxisButton(rePlayer, MyInputs.MenuNavY, Pole.Positive, KeyCode.W);
        }

    }

    public static void ChangeKeyboardButton(Player rewiredPlayer, int actionId, KeyCode newKeycode)
    {
        // Only the first keyboard button map for the action is changed.
        ActionElementMap aem = rewiredPlayer.controllers.maps.GetFirstButtonMapWithAction(ControllerType.Keyboard, 0, actionId, false);
        aem.keyCode = newKeycode; 
    }
    public static void ChangeKeyboardAxisButton(Player rewiredPlayer, int actionId, Pole pole, KeyCode newKeycode)
    {
        List<ActionElementMap> aems = new List<ActionElementMap>();
        rewiredPlayer.controllers.maps.GetElementMapsWithAction(ControllerType.Keyboard, 0, actionId, false, aems);
        ActionElementMap matchingAEM = null;

        // The last entry whose axisContribution matches the pole is the one rebound; with no
        // match, nothing changes.
        foreach (ActionElementMap aem in aems)
        {
            if (aem.axisContribution == pole)
            {
                matchingAEM = aem;
            }
        }
        if (matchingAEM != null)
        {
            matchingAEM.keyCode = newKeycode;
        }
    }

    private int CheckPlayerPress()
    {
        // Players are scanned in index order, so when several press in the same frame, the lowest
        // index wins.
        for (int i = 0; i < ReInput.players.playerCount; i++)
        {
            rePlayer = ReInput.players.GetPlayer(i);
            if (rePlayer.GetAnyButtonDown())
            {
                return rePlayer.id;
            }
            if (rePlayer.controllers.joystickCount > 0)
            {
                menuAxis = rePlayer.GetAxis2D(MyInputs.MenuNavX, MyInputs.MenuNavY);
                // 0.25 acts as a deadzone: a stick at (0.2, 0.2) has magnitude of about 0.28 and
                // counts as a press.
                if (menuAxis.magnitude > 0.25f)
                {
                    return rePlayer.id;
                }
            }
        }

        return LastPlayerPress;
    }

    private void OnControllerUnplugged(ControllerStatusChangedEventArgs eventArgs)
    {
        // The controller id from the event is used as the player id. Only a player whose isPlaying
        // is set raises OnActivePlayerUnplugged.
        rePlayer = ReInput.players.GetPlayer(eventArgs.controllerId);
        if (rePlayer.isPlaying)
        {
            OnActivePlayerUnplugged.Raise(eventArgs.controllerId);
        }
    }
}
