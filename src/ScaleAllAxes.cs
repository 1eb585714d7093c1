using UnityEngine;

/// <summary>
/// Applies one animatable value to the three axes of the local scale.
/// </summary>
public class ScaleAllAxes : MonoBehaviour
{
	public float scale = 1f;

	void LateUpdate()
	{
		transform.localScale = Vector3.one * scale;
	}
}
