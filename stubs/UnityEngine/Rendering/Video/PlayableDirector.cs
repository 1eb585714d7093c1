// Stand-in for UnityEngine.Playables' PlayableDirector and PlayState (Unity not available here):
// no timeline is evaluated. A playing director advances its time on the stand-in's scaled time and
// stops at its duration, if one was set (0 = no end).
namespace UnityEngine.Playables
{
	public enum PlayState { Paused, Playing }

	public class PlayableDirector : Behaviour
	{
		static PlayableDirector() { StandIn.Engine.Updated += Tick; }

		public PlayState state { get; private set; }
		public double time { get; set; }
		// Settable here (stand-in only); in Unity it comes from the timeline asset.
		public double duration { get; set; }

		public void Play() => state = PlayState.Playing;

		public void Stop()
		{
			state = PlayState.Paused;
			time = 0d;
		}

		static void Tick(float deltaTime)
		{
			foreach (PlayableDirector d in FindObjectsOfType<PlayableDirector>())
			{
				if (d.state != PlayState.Playing || !d.isActiveAndEnabled)
					continue;
				d.time += Time.deltaTime;
				if (d.duration > 0d && d.time >= d.duration)
					d.Stop();
			}
		}
	}
}
