using UnityEngine;

/// <summary>
/// Shakes its transform around the local position it had when enabled, then settles back there.
/// The last enabled shaker is the one the static Remote calls reach.
/// </summary>
public class CameraShake : MonoBehaviour
{
	static CameraShake current;

	public float maxOffset = 0.3f;
	[Tooltip("Shake power lost per second.")]
	public float decay = 2f;

	float power;
	float constantPower;
	float constantTimer;
	Vector3 restPosition;

	void OnEnable()
	{
		current = this;
		restPosition = transform.localPosition;
	}

	void OnDisable()
	{
		if (current == this)
			current = null;
		power = 0f;
		constantTimer = 0f;
		transform.localPosition = restPosition;
	}

	public void Shake(float power)
	{
		this.power = Mathf.Max(this.power, power);
	}

	public static void RemoteShake(float power)
	{
		if (current != null)
			current.Shake(power);
	}

	/// <summary>
	/// Keeps the shake at least at that power for the duration, then lets it die down.
	/// </summary>
	public static void RemoteConstantShake(float duration, float power)
	{
		if (current == null)
			return;

		current.constantTimer = duration;
		current.constantPower = power;
	}

	void LateUpdate()
	{
		if (constantTimer > 0f)
		{
			constantTimer -= Time.deltaTime;
			power = Mathf.Max(power, constantPower);
		}

		if (power <= 0f)
			return;

		power = Mathf.Max(power - decay * Time.deltaTime, 0f);
		Vector3 offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * maxOffset * power;
		transform.localPosition = restPosition + offset;
	}
}
