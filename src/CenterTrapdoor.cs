using UnityEngine;
public class CenterTrapdoor : MonoBehaviour
{
	public static CenterTrapdoor current;
	public AnimatorHideable anim;

	/// <summary>
	/// Set on waking, so current is the live trapdoor and never an asset or editor copy.
	/// </summary>
	void Awake()
	{
		current = this;
	}
}
