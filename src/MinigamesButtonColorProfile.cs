/*
 * Holds the background and logo colours for unlocked and locked minigame buttons, plus the icon
 * shown while a game is locked.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Scriptable Assets/Minigames Menu/Button Color Profile")]
public class MinigamesButtonColorProfile : ScriptableObject
{
    public Color unlockedBackground;
    public Color lockedBackground;
    public Color lockedLogo;
    public Color unlockedLogo;
    public Sprite lockIcon;

}
