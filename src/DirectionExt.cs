/// <summary>
/// Tells whether a Direction is vertical: true only for Up and Down.
/// </summary>
public static class DirectionExt
{
	public static bool IsVertical(this Direction direction)
	{
		return direction == Direction.Up || direction == Direction.Down;
	}
}
