// Stand-in for Steamworks.NET's overlay callback data (the Steam client is not available here).
namespace Steamworks
{
	public struct GameOverlayActivated_t
	{
		/// <summary>Non-zero while the overlay is open.</summary>
		public byte m_bActive;
	}
}
