using UnityEngine;
public class CenterTrapdoor : MonoBehaviour
{
	public static CenterTrapdoor current;
	public AnimatorHideable anim;

	/// <summary>
	/// Set in the constructor, so current is the last instance constructed.
	/// </summary>
	public CenterTrapdoor()
	{
		current = this;
	}
}
