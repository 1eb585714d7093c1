using UnityEngine;

/// <summary>
/// The camera the match and its replays are seen through; variants swap its screen filter.
/// </summary>
public class ReplayCamera : MonoBehaviour
{
	[SerializeField]
	Material filter;

	public Material defaultMaterial { get => filter; set => filter = value; }
}
