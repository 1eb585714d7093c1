using Rewired;

public static class RewiredPlayerExt
{
	/// <summary>
	/// The player's first gamepad, else its keyboard, else null.
	/// </summary>
	public static Controller GetBestPlayerController(this Player player)
	{
		if (player.controllers.joystickCount > 0)
			return player.controllers.Joysticks[0];
		if (player.controllers.hasKeyboard)
			return player.controllers.Keyboard;
		return null;
	}
}
