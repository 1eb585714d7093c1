/*
 * Slides the floor between downPosition and upPosition, eased by `curve`. Hide and Show only set
 * the target. Update then moves t toward 0 or 1 at `speed` per second and places the floor. The
 * instant variants jump straight to the end.
 */
using UnityEngine;

public class TerrainFloor : MonoBehaviour, IHideable, IHideableInstant
{
	public static TerrainFloor current;
	public Vector3 upPosition;
	public Vector3 downPosition;
	public AnimationCurve curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	public float speed = 1f;
	public VerticalPosition position;
	/// <summary>
	/// t starts at 1, the up end, but the floor is placed only once t changes or an instant call
	/// runs.
	/// </summary>
	private float t = 1f;

	/// <summary>
	/// Reports the target rather than the motion, so it is true from the moment Hide is called.
	/// </summary>
	public bool Hidden => position == VerticalPosition.Down;

	private void Awake()
	{
		current = this;
	}

	private void Update()
	{
		if (position == VerticalPosition.Up && t < 1f)
		{
			t += Time.deltaTime * speed;
			if (t > 1f)
			{
				t = 1f;
			}

			ApplyPosition(t);
			return;
		}

		if (position == VerticalPosition.Down && t > 0f)
		{
			t -= Time.deltaTime * speed;
			if (t < 0f)
			{
				t = 0f;
			}

			ApplyPosition(t);
		}
	}

	private void ApplyPosition(float t)
	{
		transform.position = Vector3.Lerp(downPosition, upPosition, curve.Evaluate(t));
	}

	public void Hide()
	{
		position = VerticalPosition.Down;
	}

	public void Show()
	{
		position = VerticalPosition.Up;
	}

	public void HideInstant()
	{
		Hide();
		t = 0f;
		ApplyPosition(t);
	}

	public void ShowInstant()
	{
		Show();
		t = 1f;
		ApplyPosition(t);
	}
}
