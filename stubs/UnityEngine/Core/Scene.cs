// Stand-in for UnityEngine.SceneManagement (Unity is not available here): scenes are not files, only names; a
// load ends the objects of the loaded scenes (except DontDestroyOnLoad ones); the host or the tests build the
// new scene's objects.
using StandIn;

namespace UnityEngine.SceneManagement
{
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

		public static Scene GetActiveScene() => active;

		/// <summary>
		/// The objects of the loaded scenes are destroyed (at the end of the frame inside a frame,
		/// at once outside), the active scene becomes sceneName and timeSinceLevelLoad restarts.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject go in Engine.GameObjects.ToArray())
			{
				if (go.destroyed || go.sceneHandle == DontDestroyHandle || go.transform.parent != null) continue;
				if (Engine.Stepping) Object.Destroy(go);
				else Object.DestroyImmediate(go);
			}
			active = new Scene(++lastHandle, sceneName);
			Time.levelLoadTime = Time.now;
		}

		internal static void ResetState()
		{
			lastHandle = 1;
			active = new Scene(1, "Main");
		}
	}
}
