/*
 * The pool of toaster skins; Count is skins.Length, so it needs the array assigned.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable Assets/Players/Toaster Skin List")]
public class ToasterSkinList : ScriptableObject
{
	public ToasterSkin[] skins;
	public int Count => skins.Length;
}
