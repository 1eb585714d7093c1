using UnityEngine;

/// <summary>
/// The one cursor of the game: shows the pointing hand over clickable things, the normal arrow
/// elsewhere.
/// </summary>
public class CursorHandler : MonoBehaviour
{
	public static CursorHandler current;

	public Texture2D normalCursor;
	public Texture2D pointCursor;
	public Vector2 hotspot;

	CursorState state = CursorState.Normal;

	public static bool Visible => Cursor.visible;

	void Awake()
	{
		if (current != null && current != this)
		{
			Destroy(gameObject);
			return;
		}
		current = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{
		if (current == this)
			current = null;
	}

	public static void Point()
	{
		if (current != null)
			current.SetState(CursorState.Point);
	}

	public static void UnPoint()
	{
		if (current != null)
			current.SetState(CursorState.Normal);
	}

	void SetState(CursorState newState)
	{
		if (state == newState)
			return;

		state = newState;
		Cursor.SetCursor(state == CursorState.Point ? pointCursor : normalCursor, hotspot, CursorMode.Auto);
	}
}
