using Resetables;
using UnityEngine;

// =============== ENUMERATORS ====================
public enum AlphaFlickerMode
{
    /// <summary>
    /// Unity stores enum fields as their integer value. Reordering or inserting members in these
    /// enums changes what saved assets resolve to.
    /// </summary>
    PerlinNoise,
    CodeLike,
    Curve,
}

public enum AnimVisibleState
{
    On,
    Off,
    AnimIn,
    AnimOut
}

public enum CursorState
{
    Normal,
    Point,
    Move
}

public enum GameTeamMode
{
    Free,
    Teams
}

public enum InputIconMode
{
    /// <summary> Get the Input Icon linked to the correct player type (IA or local) and input action</summary>
    PlayerAndAction,
    /// <summary> Get the Input Icon linked directly to the Key Code</summary>
    KeyCode,
    /// <summary> Get the Input Icon from Mouse</summary>
    Mouse,
    /// <summary> Get the Input Icon from a XBox Controller</summary>
    XBoxInput,
    /// <summary> Read the Input Controller Icon Map in the Input Controller Icon Manager to get the correct icon of the running controller</summary>
    FromControllerIconMap
}

public enum InputMouseButton
{
    MouseLeft,
    MouseRight,
    MouseMiddle
}

public enum KeyboardLayout
{
    QWERTY,
    AZERTY
}

public enum ParticleEventMode
{
    Explode,
    ConstantRate
}

public enum PlayerInputType
{
    Keyboard,
    IA
}

public enum PlayerTeam
{
    /// <summary>
    /// None is value 0, so an unset PlayerTeam field reads as None.
    /// </summary>
    None,
    LeftTeam,
    RightTeam
}

public enum ProgressDirection 
{
    Up,
    Down
}

public enum ProgressPlayMode
{
    Once,
    Loop,
    PingPong
}

public enum ReplayMode
{
    Idle,
    Saving,
    Replaying
}

public enum Side 
{
    Left,
    Right
}

public enum SupportedLanguages
{
    English,
    French
}

public enum ToasterColor
{
    Red,
    Blue,
    Yellow,
    Green
}

public enum ToasterDeathOutcome
{
    Win,
    Draw,
    Continue
}

public enum TweenEasing
{
    Linear,
    EaseIn,
    EaseOut,
    Sin,
    BellShaped,
    BellShapedSin
}

public enum VerticalPosition
{
    Up,
    Down
}

public enum WiggleMode
{
    Perlin,
    Sin
}

/// <summary>
/// Values are explicit and not in declaration order. Lookups and saved data go by number, so keep
/// each value as it is.
/// </summary>
public enum XBoxInput
{
    A = 4,
    B = 5,
    X = 7,
    Y = 8,
    White = 9,
    Black = 6,
    LStick = 23,
    LStickX = 0,
    LStickY = 1,
    LStickButton = 17,
    RStick = 24,
    RStickX = 2,
    RStickY = 3,
    RStickButton = 18,
    LTrigger = 11,
    RTrigger = 13,
    LButton = 10,
    RButton = 12,
    Start = 15,
    Select = 14,
    Center = 16,
    DPad = 25,
    DPadLeft = 22,
    DPadRight = 20, 
    DPadUp = 19,
    DPadDown = 21,
    DPadX = 26,
    DPadY = 27
}

namespace Variants
{
    /// <summary>
    /// Values are powers of two with no 0. For example, Classic | Rare gives 5 without clashing
    /// with another member.
    /// </summary>
    public enum Rarity
    {
        Classic = 1,
        Advanced = 2,
        Rare = 4
    }
}

namespace Resetables
{
    public interface IResetable
    {
        /// <summary>
        /// ResetableMode decides whether these two are called automatically or by hand.
        /// </summary>
        void SaveState();
        void ResetState();
    }

    public enum ResetableMode
    {
        /// <summary> Object will reset automatically when it disables. </summary>
        Automatic,
        /// <summary> Objects will save and reset manually through the ObjectResetManager. </summary>
        Manual,
        /// <summary> Object will save automatically on Awake OR save manually by calling Save(). </summary>
        ManualSave,
        /// <summary> Object will reset automatically on Disable OR reset manually by calling Reset(). </summary>
        ManualReset
    }
}
