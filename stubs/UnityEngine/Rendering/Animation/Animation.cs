// Stand-in for UnityEngine's legacy Animation, AnimationState and AnimationClip (Unity not
// available here): nothing is animated. One state plays at a time; it stops when its length has
// passed (the clip's length, or 1 s for a name with no clip added). Time advances with the
// stand-in's loop.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		AnimationClip() { }

		// Stand-in only: a clip with a name and a length in seconds.
		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; } = 1f;
	}

	public sealed class AnimationState
	{
		internal AnimationState(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public string name { get; }
		public float length { get; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
	}

	public sealed class Animation : Behaviour
	{
		static Animation() { StandIn.Engine.Updated += Tick; }

		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[System.NonSerialized] AnimationState playing;

		public AnimationClip clip { get; set; }
		public bool isPlaying => playing != null;

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState(newName, clip.length);
		}

		public bool Play() => clip != null && Play(clip.name);

		public bool Play(string animation)
		{
			AnimationState s = State(animation);
			if (playing != null && playing != s)
				playing.time = 0f;
			playing = s;
			return true;
		}

		public bool IsPlaying(string name) => playing != null && playing.name == name;

		public void Stop()
		{
			playing = null;
			Rewind();
		}

		public void Rewind()
		{
			foreach (AnimationState s in states.Values)
				s.time = 0f;
		}

		AnimationState State(string name)
		{
			if (!states.TryGetValue(name, out AnimationState s))
			{
				s = new AnimationState(name, clip != null && clip.name == name ? clip.length : 1f);
				states[name] = s;
			}
			return s;
		}

		static void Tick(float deltaTime)
		{
			foreach (Animation a in FindObjectsOfType<Animation>())
			{
				AnimationState s = a.playing;
				if (s == null || !a.isActiveAndEnabled)
					continue;
				s.time += Time.deltaTime * s.speed;
				if (s.time >= s.length)
				{
					s.time = 0f;
					a.playing = null;
				}
			}
		}
	}
}
