// Stand-in for UnityEngine.SceneManagement (Unity is not available here): scenes are not files, only names; a
// single-mode load ends the objects of the loaded scenes (except DontDestroyOnLoad ones) and raises sceneLoaded;
// the host or the tests build the new scene's objects.
using StandIn;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal readonly int handle;
		readonly string sceneName;

		internal Scene(int handle, string name)
		{
			this.handle = handle;
			sceneName = name;
		}

		public string name => sceneName;
	}

	public static class SceneManager
	{
		internal const int DontDestroyHandle = -1;
		internal static Scene active = new Scene(1, "Main");
		static int lastHandle = 1;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => active;

		/// <summary>
		/// Single mode: the objects of the loaded scenes are destroyed (at the end of the frame inside a frame,
		/// at once outside), the active scene becomes sceneName and timeSinceLevelLoad restarts.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			var scene = new Scene(++lastHandle, sceneName);
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in Engine.GameObjects.ToArray())
				{
					if (go.destroyed || go.sceneHandle == DontDestroyHandle || go.transform.parent != null) continue;
					if (Engine.Stepping) Object.Destroy(go);
					else Object.DestroyImmediate(go);
				}
				active = scene;
				Time.levelLoadTime = Time.now;
			}
			sceneLoaded?.Invoke(scene, mode);
		}

		internal static void ResetState()
		{
			lastHandle = 1;
			active = new Scene(1, "Main");
		}
	}
}
