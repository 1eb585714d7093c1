using UnityEngine;

/// <summary>
/// One asset per minigame, read by the menu buttons.
/// </summary>
[CreateAssetMenu(menuName = "Scriptable Assets/Minigames Menu/Minigame Info File")]
public class MinigamesInfoFile : ScriptableObject {
    //This file is an easy and central place for minigame information management
    public bool unlocked;
    public bool isNew;

    /// <summary>
    /// Replaced by the lock icon from the profile while the game is locked.
    /// </summary>
    public Sprite logo;     //Logo when unlocked, if not, icon.
    public string title, playerDescript;    //Title and short description.
}
