/*
 * Asset holding the materials for a join-menu locker's body, door and handle.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable Assets/Join Menu/Locker Material Profile")]
public class JoinMenuLockerMaterialProfile : ScriptableObject
{
	public Material locker;
	public Material door;
	public Material handle;
}
