// Stand-in for UnityEngine's SliderJoint2D and SurfaceEffector2D (Unity not available here): the
// slider keeps its body on its line (within the limits) each fixed step; the effector holds its
// speed, which the game applies itself.
namespace UnityEngine
{
	public struct JointTranslationLimits2D
	{
		public float min { get; set; }
		public float max { get; set; }
	}

	public class SliderJoint2D : Behaviour
	{
		// World direction of the line, in degrees.
		public float angle { get; set; }
		public bool useLimits { get; set; } = true;
		public JointTranslationLimits2D limits { get; set; }
		// World point the translation is measured from; taken from the body's position the first
		// time the joint acts unless set.
		public Vector2 connectedAnchor { get { return anchor; } set { anchor = value; anchored = true; } }

		Vector2 anchor;
		bool anchored;

		Vector2 Axis { get { float a = angle * Mathf.Deg2Rad; return new Vector2(Mathf.Cos(a), Mathf.Sin(a)); } }

		public float jointTranslation
		{
			get
			{
				var body = GetComponent<Rigidbody2D>();
				if (body == null) return 0f;
				Anchor(body);
				return Vector2.Dot(body.position - anchor, Axis);
			}
		}

		void Anchor(Rigidbody2D body)
		{
			if (!anchored) { anchor = body.position; anchored = true; }
		}

		internal void Constrain()
		{
			var body = GetComponent<Rigidbody2D>();
			if (!isActiveAndEnabled || body == null || !body.simulated || body.bodyType == RigidbodyType2D.Static)
				return;
			Anchor(body);
			Vector2 axis = Axis;
			float t = Vector2.Dot(body.position - anchor, axis);
			float speed = Vector2.Dot(body.velocity, axis);
			if (useLimits && t < limits.min) { t = limits.min; speed = Mathf.Max(speed, 0f); }
			if (useLimits && t > limits.max) { t = limits.max; speed = Mathf.Min(speed, 0f); }
			body.position = anchor + axis * t;
			body.velocity = axis * speed;
			body.angularVelocity = 0f;
		}
	}

	public class SurfaceEffector2D : Behaviour
	{
		public float speed { get; set; }
	}
}
