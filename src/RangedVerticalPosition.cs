using UnityEngine;

/// <summary>
/// Places transformToMove at a local height within range: ratio 0 gives range.min, 1 range.max.
/// </summary>
public class RangedVerticalPosition : MonoBehaviour, IRangedFeedback, IHasMinMax
{
	public Transform transformToMove;
	[SerializeField] MinMax range;

	public MinMax Range
	{
		get { return range; }
		set { range = value; }
	}

	public void SetRange(float min, float max)
	{
		range = new MinMax(min, max);
	}

	public void Feedback()
	{
		Feedback(1f);
	}

	public void Feedback(float ratio)
	{
		Vector3 position = transformToMove.localPosition;
		position.y = range.Lerp(ratio);
		transformToMove.localPosition = position;
	}
}
