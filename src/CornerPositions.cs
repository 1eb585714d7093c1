/*
 * Holds four corner points in a holder's local space and returns them either as one array or as
 * world points through the given transform.
 */
using UnityEngine;

[System.Serializable]
public struct CornerPositions
{
	public Vector2 topLeft;
	public Vector2 topRight;
	public Vector2 bottomLeft;
	public Vector2 bottomRight;
	private Vector2[] cornerArray;
	/// <summary>
	/// Fills and returns the same cached array on each read, so a caller's array changes on the
	/// next read. Struct copies made after the array exists share it.
	/// </summary>
	public Vector2[] ToArray
	{
		get
		{
			if (cornerArray == null)
			{
				cornerArray = new Vector2[4];
			}

			cornerArray[0] = topLeft;
			cornerArray[1] = topRight;
			cornerArray[2] = bottomLeft;
			cornerArray[3] = bottomRight;
			return cornerArray;
		}
	}

	public Vector2 TopLeftTransformed(Transform holder)
	{
		return holder.transform.TransformPoint(topLeft);
	}

	public Vector2 TopRightTransformed(Transform holder)
	{
		return holder.transform.TransformPoint(topRight);
	}

	public Vector2 BottomLeftTransformed(Transform holder)
	{
		return holder.transform.TransformPoint(bottomLeft);
	}

	public Vector2 BottomRightTransformed(Transform holder)
	{
		return holder.transform.TransformPoint(bottomRight);
	}
}
