// Stand-in for the SteamManager plug-in script (global; the Steam client is not available here).
// Steam never starts by itself: the host or a test starts it and opens or closes the overlay.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	public static bool Initialized { get; private set; }

	static SteamManager()
	{
		StandIn.Engine.Resetting += () => Initialized = false;
	}

	/// <summary>Stand-in only: Steam has started (Initialized becomes true).</summary>
	public static void StandInStart()
	{
		Initialized = true;
	}

	/// <summary>Stand-in only: the overlay opens or closes; every created
	/// Callback&lt;GameOverlayActivated_t&gt; receives it.</summary>
	public static void StandInSetOverlay(bool open)
	{
		Callback<GameOverlayActivated_t>.Dispatch(new GameOverlayActivated_t { m_bActive = (byte)(open ? 1 : 0) });
	}
}
