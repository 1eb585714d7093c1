/*
 * Counts the gamepads whose joystick names are longer than one character, which skips empty
 * entries.
 */
using UnityEngine;

public static class InputExt
{
	public static int GetGamepadCount()
	{
		int gamepadCount = 0;

		for (int i = 0; i < Input.GetJoystickNames().Length; i++)
		{
			if (Input.GetJoystickNames()[i].Length > 1)
			{
				gamepadCount++;
			}
		}

		return gamepadCount;
	}

}
