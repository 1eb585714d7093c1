// Stand-in for UnityEngine's Application and SystemLanguage (Unity is not available here): Quit only raises the
// flag StandIn.Engine.QuitRequested, which the host and tests read; systemLanguage is set by them.
using StandIn;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isPlaying => true;

		/// <summary>English unless the host or a test sets another (device state).</summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		public static void Quit()
		{
			Engine.QuitRequested = true;
			Debug.Log("Application.Quit");
		}
	}

	public enum SystemLanguage { English = 10, French = 14, Unknown = 42 }
}
