// Stand-in for UnityEngine.Video's VideoPlayer and VideoClip (Unity not available here): no
// pictures. A playing player advances its time on the stand-in's unscaled time; loopPointReached is
// raised when the time passes the clip's length (if it has one) or when the host calls ReachEnd().
namespace UnityEngine.Video
{
	public sealed class VideoClip : Object
	{
		VideoClip() { }

		// Stand-in only: a clip with a name and a length in seconds.
		public VideoClip(string name, double length)
		{
			this.name = name;
			this.length = length;
		}

		public double length { get; private set; }
	}

	public sealed class VideoPlayer : Behaviour
	{
		public delegate void EventHandler(VideoPlayer source);

		static VideoPlayer() { StandIn.Engine.Updated += Tick; }

		bool playing;

		public event EventHandler loopPointReached;

		public VideoClip clip { get; set; }
		public double time { get; set; }
		public double length => clip != null ? clip.length : 0d;
		public bool isPlaying => playing;

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
			time = 0d;
		}

		// Stand-in only: the video reaches its end now.
		public void ReachEnd()
		{
			time = length;
			playing = false;
			loopPointReached?.Invoke(this);
		}

		static void Tick(float deltaTime)
		{
			foreach (VideoPlayer v in FindObjectsOfType<VideoPlayer>())
			{
				if (!v.isPlaying || !v.isActiveAndEnabled)
					continue;
				v.time += Time.unscaledDeltaTime;
				if (v.length > 0d && v.time >= v.length)
					v.ReachEnd();
			}
		}
	}
}
