// Stand-in for UnityEngine's Animator, AnimatorStateInfo and
// StateMachineBehaviour (Unity not available here): nothing is animated. Parameters and one current
// state are held. A state entered by Play or SetTrigger (the trigger's name is the state's name) is
// current until the next is entered or its length passes (1 s unless set with SetStateLength);
// then the animator is in the empty state (hash 0, never exits). StateMachineBehaviours added with
// AddBehaviour get OnStateExit. Time advances with the stand-in's loop.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(int hash, float time, float length)
		{
			shortNameHash = hash;
			fullPathHash = Animator.names.TryGetValue(hash, out string n) ? Animator.StringToHash("Base Layer." + n) : hash;
			this.length = length;
			normalizedTime = hash == 0 || float.IsInfinity(length) ? 0f : time / length;
		}

		public int shortNameHash { get; }
		public int fullPathHash { get; }
		public float normalizedTime { get; }
		public float length { get; }

		public bool IsName(string name)
		{
			int h = Animator.StringToHash(name);
			return h == shortNameHash || h == fullPathHash;
		}
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		internal static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		static Animator() { StandIn.Engine.Updated += Tick; }

		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		readonly Dictionary<int, float> lengths = new Dictionary<int, float>();
		readonly List<KeyValuePair<StateMachineBehaviour, int>> behaviours = new List<KeyValuePair<StateMachineBehaviour, int>>();
		int state;
		float stateTime;

		// FNV-1a of the name; "" and null give 0, the empty state.
		public static int StringToHash(string name)
		{
			if (string.IsNullOrEmpty(name))
				return 0;
			uint h = 2166136261;
			foreach (char c in name)
				h = (h ^ c) * 16777619;
			names[(int)h] = name;
			return (int)h;
		}

		// Stand-in only: attaches a behaviour to one state (by name) or, with null, to every state.
		public void AddBehaviour(StateMachineBehaviour behaviour, string stateName = null)
		{
			behaviours.Add(new KeyValuePair<StateMachineBehaviour, int>(behaviour, StringToHash(stateName)));
		}

		// Stand-in only: the length in seconds of a state (default 1; infinity for one that never ends).
		public void SetStateLength(string stateName, float seconds)
		{
			lengths[StringToHash(stateName)] = seconds;
		}

		public T[] GetBehaviours<T>() where T : StateMachineBehaviour =>
			behaviours.Select(b => b.Key).OfType<T>().Distinct().ToArray();

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info();

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
			Play(StringToHash(stateName), layer, normalizedTime);

		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			if (stateNameHash != state)
				Enter(stateNameHash);
			float length = Length(state);
			if (!float.IsNegativeInfinity(normalizedTime) && !float.IsInfinity(length))
				stateTime = normalizedTime * length;
		}

		public void SetTrigger(string name) => Enter(StringToHash(name));
		public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
		public void SetBool(int id, bool value) => bools[id] = value;

		// Back to the empty state with no parameters set; no behaviour is told.
		public void Rebind()
		{
			bools.Clear();
			state = 0;
			stateTime = 0f;
		}

		public void Update(float deltaTime)
		{
			if (state == 0)
				return;
			stateTime += deltaTime;
			if (stateTime >= Length(state))
				Enter(0);
		}

		float Length(int hash) => lengths.TryGetValue(hash, out float l) ? l : 1f;

		AnimatorStateInfo Info() => new AnimatorStateInfo(state, stateTime, Length(state));

		void Enter(int hash)
		{
			AnimatorStateInfo old = Info();
			state = hash;
			stateTime = 0f;
			if (old.shortNameHash != 0)
				Notify(old);
		}

		void Notify(AnimatorStateInfo info)
		{
			foreach (KeyValuePair<StateMachineBehaviour, int> b in behaviours.ToArray())
			{
				if (b.Value != 0 && b.Value != info.shortNameHash)
					continue;
				b.Key.OnStateExit(this, info, 0);
			}
		}

		static void Tick(float deltaTime)
		{
			foreach (Animator a in FindObjectsOfType<Animator>())
				if (a.isActiveAndEnabled)
					a.Update(Time.deltaTime);
		}
	}
}
