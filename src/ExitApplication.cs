/*
 * Exposes a public method that quits the running application.
 */
using UnityEngine;

public class ExitApplication : MonoBehaviour {

	public void Exit()
	{
		Application.Quit();
	}
}
