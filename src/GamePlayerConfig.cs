using UnityEngine;

/// <summary>
/// One player's choices: the menus write it, the match reads it.
/// </summary>
[CreateAssetMenu(menuName = "Scriptable Assets/Players/Game Player Config")]
public class GamePlayerConfig : ScriptableObject
{
	public bool joined;
	public int playerID;
	public PlayerTeam team;
	public ToasterColor color;
	public ToasterSkin toasterSkin;
}
