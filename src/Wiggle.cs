using UnityEngine;

/// <summary>
/// Shakes the local position around where it was when enabled; disabling puts it back there.
/// </summary>
public class Wiggle : MonoBehaviour
{
	public WiggleMode mode;
	public float frequency = 10f;
	public Vector3 amplitude = new Vector3(0.05f, 0.05f, 0f);

	Vector3 restPosition;
	float time;

	void OnEnable()
	{
		restPosition = transform.localPosition;
		time = 0f;
	}

	void OnDisable()
	{
		transform.localPosition = restPosition;
	}

	void Update()
	{
		time += Time.deltaTime * frequency;

		Vector3 offset;
		if (mode == WiggleMode.Perlin)
			offset = new Vector3(Mathf.PerlinNoise(time, 0f), Mathf.PerlinNoise(0f, time), Mathf.PerlinNoise(time, time)) * 2f - Vector3.one;
		else
			offset = new Vector3(Mathf.Sin(time), Mathf.Sin(time * 1.3f), Mathf.Sin(time * 0.7f));

		transform.localPosition = restPosition + Vector3.Scale(offset, amplitude);
	}
}
