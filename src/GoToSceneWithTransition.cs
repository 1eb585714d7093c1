/*
 * Loads a scene by name through SceneST, either with transitions or without them.
 */
using UnityEngine;

public class GoToSceneWithTransition : MonoBehaviour {

	public void LoadScene(string sceneName)
	{
		SceneST.LoadScene(sceneName);
	}

	public void LoadSceneNoTransitions(string sceneName)
	{
		SceneST.LoadScene(sceneName, false);
	}
}
