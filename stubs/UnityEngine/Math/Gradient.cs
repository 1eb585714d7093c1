// Stand-in for UnityEngine's math types (Unity not available here): Gradient with colour and alpha keys,
// GradientColorKey, GradientAlphaKey and GradientMode.
using System;

namespace UnityEngine
{
	public enum GradientMode { Blend, Fixed }

	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	[Serializable]
	public class Gradient
	{
		GradientColorKey[] _colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		GradientAlphaKey[] _alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public GradientMode mode = GradientMode.Blend;

		public GradientColorKey[] colorKeys
		{
			get => (GradientColorKey[])_colorKeys.Clone();
			set { _colorKeys = (GradientColorKey[])value.Clone(); Array.Sort(_colorKeys, (p, q) => p.time.CompareTo(q.time)); }
		}

		public GradientAlphaKey[] alphaKeys
		{
			get => (GradientAlphaKey[])_alphaKeys.Clone();
			set { _alphaKeys = (GradientAlphaKey[])value.Clone(); Array.Sort(_alphaKeys, (p, q) => p.time.CompareTo(q.time)); }
		}

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}

		public Color Evaluate(float time)
		{
			Color c = Sample(_colorKeys, time, k => k.time, k => k.color, Color.LerpUnclamped, Color.white);
			c.a = Sample(_alphaKeys, time, k => k.time, k => k.alpha, Mathf.LerpUnclamped, 1f);
			return c;
		}

		// Blend: linear between the surrounding keys. Fixed: the value of the first key at or after time.
		T Sample<K, T>(K[] keys, float time, Func<K, float> at, Func<K, T> val, Func<T, T, float, T> lerp, T none)
		{
			if (keys.Length == 0) return none;
			int i = 0;
			while (i < keys.Length && at(keys[i]) < time) i++;
			if (i == 0) return val(keys[0]);
			if (i == keys.Length) return val(keys[i - 1]);
			if (mode == GradientMode.Fixed) return val(keys[i]);
			float t0 = at(keys[i - 1]), t1 = at(keys[i]);
			return lerp(val(keys[i - 1]), val(keys[i]), t1 > t0 ? (time - t0) / (t1 - t0) : 1f);
		}
	}
}
