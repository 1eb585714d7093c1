// Stand-in for UnityEngine's ParticleSystem and its modules (Unity not available here): no
// particles are simulated. Play/Stop state and a count of emitted particles are kept; module
// views are small structs that read and write the system's values, as in Unity.
using System;

namespace UnityEngine
{
	public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }
	public enum ParticleSystemGradientMode { Color, Gradient, TwoColors, TwoGradients, RandomColor }

	public class ParticleSystem : Component
	{
		bool playing;
		MinMaxCurve startSize = 1f, rateOverTime = 10f, rateOverDistance = 0f, velocityX = 0f, speedModifier = 1f;
		MinMaxGradient startColor = Color.white, colorOverLifetimeColor = new Gradient();

		public bool isPlaying => playing;
		public int particleCount { get; private set; }

		/// <summary>
		/// Playing emits nothing over time here: rateOverTime, rateOverDistance and the other
		/// module values are only stored. Unity emits by them while the system plays.
		/// </summary>
		public void Play() => Play(true);
		public void Play(bool withChildren) => Each(withChildren, p => p.playing = true);
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) => Each(withChildren, p => p.playing = false);
		public void Clear(bool withChildren = true) => Each(withChildren, p => p.particleCount = 0);
		/// <summary>
		/// The count only grows here and only Clear resets it. Particles never expire and no
		/// maxParticles cap applies, unlike Unity, where particles die after their lifetime and the
		/// count stays within maxParticles.
		/// </summary>
		public void Emit(int count) => particleCount += count;

		void Each(bool withChildren, Action<ParticleSystem> action)
		{
			if (!withChildren)
				action(this);
			else
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
					action(p);
		}

		public MainModule main => new MainModule(this);
		public EmissionModule emission => new EmissionModule(this);
		public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);
		public VelocityOverLifetimeModule velocityOverLifetime => new VelocityOverLifetimeModule(this);

		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public MinMaxCurve startSize { get => ps.startSize; set => ps.startSize = value; }
			public MinMaxGradient startColor { get => ps.startColor; set => ps.startColor = value; }
		}

		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
			public MinMaxCurve rateOverTime { get => ps.rateOverTime; set => ps.rateOverTime = value; }
			public MinMaxCurve rateOverDistance { get => ps.rateOverDistance; set => ps.rateOverDistance = value; }
			public float rateOverDistanceMultiplier { get => ps.rateOverDistance.Multiplier; set => ps.rateOverDistance.Multiplier = value; }
		}

		public struct ColorOverLifetimeModule
		{
			readonly ParticleSystem ps;
			internal ColorOverLifetimeModule(ParticleSystem ps) { this.ps = ps; }
			public MinMaxGradient color { get => ps.colorOverLifetimeColor; set => ps.colorOverLifetimeColor = value; }
		}

		public struct VelocityOverLifetimeModule
		{
			readonly ParticleSystem ps;
			internal VelocityOverLifetimeModule(ParticleSystem ps) { this.ps = ps; }
			public MinMaxCurve x { get => ps.velocityX; set => ps.velocityX = value; }
			public float speedModifierMultiplier { get => ps.speedModifier.Multiplier; set => ps.speedModifier.Multiplier = value; }
		}

		[Serializable]
		public struct MinMaxCurve
		{
			public ParticleSystemCurveMode mode;
			public float constantMin, constantMax, curveMultiplier;

			public MinMaxCurve(float constant) : this() { mode = ParticleSystemCurveMode.Constant; constantMax = constant; curveMultiplier = 1f; }
			public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; curveMultiplier = 1f; }

			public float constant { get => constantMax; set => constantMax = value; }

			// What the modules' "...Multiplier" properties read and write: the constant in
			// Constant mode, else the curve multiplier.
			internal float Multiplier
			{
				get => mode == ParticleSystemCurveMode.Constant ? constantMax : curveMultiplier;
				set { if (mode == ParticleSystemCurveMode.Constant) constantMax = value; else curveMultiplier = value; }
			}

			public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
		}

		[Serializable]
		public struct MinMaxGradient
		{
			public ParticleSystemGradientMode mode;
			public Color colorMax;
			public Gradient gradient;

			public MinMaxGradient(Color color) : this() { mode = ParticleSystemGradientMode.Color; colorMax = color; }
			public MinMaxGradient(Gradient gradient) : this() { mode = ParticleSystemGradientMode.Gradient; this.gradient = gradient; }

			public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
			public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
		}
	}
}
