// Stand-in for UnityEngine's AudioSource and AudioClip (Unity not available here): no sound. A
// playing source advances its time on the stand-in's unscaled time and stops once its clip's length
// has passed (unless it loops); one-shots are counted and the last one is kept for the host/tests.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		AudioClip() { }

		// Stand-in only: a clip with a name and a length in seconds.
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }
	}

	public sealed class AudioSource : Behaviour
	{
		static AudioSource() { StandIn.Engine.Updated += Tick; }

		bool playing, paused;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public float time { get; set; }
		public bool isPlaying => playing && !paused;

		// Stand-in only: what PlayOneShot was last given, and how many times it was called.
		public AudioClip lastOneShotClip { get; private set; }
		public float lastOneShotVolume { get; private set; }
		public int oneShotCount { get; private set; }

		public void Play()
		{
			if (clip == null)
				return;
			playing = true;
			paused = false;
			time = 0f;
		}

		public void Stop()
		{
			playing = paused = false;
			time = 0f;
		}

		public void Pause() => paused = playing;
		public void UnPause() => paused = false;

		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			lastOneShotClip = clip;
			lastOneShotVolume = volumeScale;
			oneShotCount++;
		}

		static void Tick(float deltaTime)
		{
			foreach (AudioSource s in FindObjectsOfType<AudioSource>())
			{
				if (!s.isPlaying)
					continue;
				float length = s.clip != null ? s.clip.length : 0f;
				s.time += Time.unscaledDeltaTime;
				if (s.time < length)
					continue;
				if (s.loop && length > 0f)
					s.time %= length;
				else
					s.Stop();
			}
		}
	}
}
