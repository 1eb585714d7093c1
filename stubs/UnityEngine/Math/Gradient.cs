// Stand-in for UnityEngine's math types (Unity not available here): Gradient with colour and alpha keys,
// GradientColorKey and GradientAlphaKey.
using System;

namespace UnityEngine
{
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
	}
}
