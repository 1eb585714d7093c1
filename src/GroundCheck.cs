/*
 * Decides whether an object stands on ground by casting a row of short downward line casts from a
 * line under its pivot. CheckGrounded first rejects tilts past minNormalY, then casts each ray
 * against the layers this object's layer collides with, stopping at the first hit that is not
 * objColl, reporting it through OnCollide and storing its normal. ChangeValues sizes the ray
 * arrays, so it must run before any casting.
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour {

	[Header("Rays Settings")]
	public float bottomLineSize = 2f;
	float pointSpacing;
	public int numberOfRays;
	public float raysLength = 1;
	public bool transformPoints = true;
	public float minNormalY = 0.9f;

	Vector2[] rayOrigins;
	Vector2[] rayEnds;
	RaycastHit2D[] hits;
	LayerMask layerMask;

	[Header("Ignore Object")]
	public Collider2D objColl;

	Vector2 lastGroundNormal;
	public Vector2 LastGroundNormal { get { return lastGroundNormal; } }

	public UnityEngine.Events.UnityAction<GameObject> OnCollide;
	public UnityEngine.Events.UnityAction OnBump;

	void Start()
	{
		layerMask = Physics2D.GetLayerCollisionMask(gameObject.layer);

		// Clamping to at least two rays keeps the spacing division in ChangeValues from dividing
		// by zero.
		numberOfRays = Mathf.Max(numberOfRays, 2);

		ChangeValues();
		GetPoints();
	}

	Vector2 normalVector;

	Vector2 GetAngleVector()
	{
		return (transform.TransformPoint(Vector2.up)-transform.position).normalized;
	}

	public void ChangeValues()
	{
		// With a 2-unit line and 5 rays the spacing is 0.5, so origins sit at -1, -0.5, 0, 0.5 and
		// 1.
		pointSpacing = (bottomLineSize)/(numberOfRays-1);
		numberOfRays = Mathf.Max(numberOfRays, 2);
		ChangeNumberOfRays();
	}

	public bool CheckGrounded()
	{
		normalVector = GetAngleVector();

		// The local up vector's y is the cosine of the tilt, so the default 0.9 rejects tilts
		// beyond about 26 degrees.
		if(normalVector.y < minNormalY)
			return false;

		return LineCastsAndCheckGrounded();
	}

	public void BumpFromGround()
	{
		if(OnBump != null)
		{
			OnBump.Invoke();
		}
	}

	bool LineCastsAndCheckGrounded()
	{
		GetPoints();
		for(int i=0; i<numberOfRays; i++)
		{
			hits[i] = Physics2D.Linecast(rayOrigins[i], rayEnds[i], layerMask);
			// Rays are cast left to right and the first qualifying hit returns at once, so later
			// rays are not cast that call.
			if(hits[i].collider != null && hits[i].collider != objColl)
			{
				if(OnCollide != null && hits[i].collider.gameObject != null)
				{
					OnCollide(hits[i].collider.gameObject);
				}
				lastGroundNormal = hits[i].normal;
				return true;
			}
		}
		return false;
	}

	void GetPoints()
	{
		for(int i=0; i<numberOfRays; i++)
		{
			// Origins are built in local space under the pivot and ends lie raysLength below them,
			// then both are moved to world space when transformPoints is set.
			rayOrigins[i] = new Vector2(bottomLineSize*-0.5f,0f);
			rayOrigins[i].x += pointSpacing*i;
			rayEnds[i] = rayOrigins[i];
			rayEnds[i].y -= (raysLength);
			if(transformPoints)
			{
				rayOrigins[i] = transform.TransformPoint(rayOrigins[i]);
				rayEnds[i] = transform.TransformPoint(rayEnds[i]);
			}
		}
	}

	void ChangeNumberOfRays()
	{
		rayOrigins = new Vector2[numberOfRays];
		rayEnds = new Vector2[numberOfRays];
		hits = new RaycastHit2D[numberOfRays];
	}
}
