namespace ToastShakerUtils
{
	public static class ParticleLauncherExt
	{
		/// <summary>
		/// Sets the launcher off, as an explosion would.
		/// </summary>
		public static void Play(this ParticleLauncher launcher)
		{
			launcher.OnExplode.Raise();
		}
	}
}
