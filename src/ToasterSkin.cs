using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable Assets/Players/Toaster Skin")]
public class ToasterSkin : ScriptableObject
{
	public string firstName;
	public string lastName;
	public string aliasLocalized;
	public PlayerTeam team;
	public GameObject lockerInterior;
	public ToasterModelInfos skinModel;

	/// <summary>
	/// Taken by a player in the join menu; not saved.
	/// </summary>
	public bool Assigned { get; set; }
}
