// Stand-in for UnityEngine.Audio's AudioMixer and AudioMixerSnapshot (Unity not available here):
// exposed parameters read back as set; a snapshot's TransitionTo makes it its mixer's active one.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();

		// Stand-in only (Unity mixers are assets): the host creates one with this.
		public AudioMixer() { }

		// Stand-in only: the snapshot last transitioned to, and the transition time it was given.
		public AudioMixerSnapshot activeSnapshot { get; internal set; }
		public float lastTransitionTime { get; internal set; }

		public bool SetFloat(string name, float value)
		{
			values[name] = value;
			return true;
		}

		// False (and 0) for a parameter never set.
		public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
	}

	public class AudioMixerSnapshot : Object
	{
		AudioMixerSnapshot() { }

		// Stand-in only: a named snapshot of the given mixer.
		public AudioMixerSnapshot(AudioMixer mixer, string name)
		{
			audioMixer = mixer;
			this.name = name;
		}

		public AudioMixer audioMixer { get; private set; }

		public void TransitionTo(float timeToReach)
		{
			if (audioMixer == null)
				return;
			audioMixer.activeSnapshot = this;
			audioMixer.lastTransitionTime = timeToReach;
		}
	}
}
