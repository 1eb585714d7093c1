/*
 * Drives the ball material's _Highlight float through a MaterialPropertyBlock, so the value is set
 * per renderer. A turbo bounce sets a peak between 0.2 and 1 from the ball's position in
 * megaBounceVelocityRange and restarts a tween. Update multiplies the sine-eased tween value by
 * that peak and writes the shader only when the value has changed.
 */
using UnityEngine;
public class BallShaderHandler : MonoBehaviour
{
	public BouncyBall ball;
	MeshRenderer meshRenderer;
	MaterialPropertyBlock propBlock;
	float highlight;
	float oldHighlight;

	TweenProgress highlightTween = new TweenProgress(2, ProgressDirection.Down, ProgressPlayMode.Once);
    public float highlightTweenDuration = 2;

	float currMaxHighlight;

	private void Awake()
	{
		propBlock = new MaterialPropertyBlock();
	}

	// Use this for initialization
	void Start()
	{
		meshRenderer = GetComponent<MeshRenderer>();

		highlight = 0;

		// The tween is created with a duration of 2 and then resized here to the inspector value.
		highlightTween.SetDuration(highlightTweenDuration);

		UpdateShader();
	}
	void OnEnable()
	{
		ball.OnTurboBounce += StartHighlight;
	}
	void OnDisable()
	{
		ball.OnTurboBounce -= StartHighlight;
	}

    public void SetHighlight(float newHighlight)
	{
		highlight = newHighlight;
		UpdateShader();
	}
	private void UpdateShader()
	{
		if (meshRenderer != null && propBlock != null)
		{
			// The existing block is read first so that other properties set on this renderer are
			// kept.
			meshRenderer.GetPropertyBlock(propBlock);
			propBlock.SetFloat("_Highlight", highlight);
			meshRenderer.SetPropertyBlock(propBlock);
			oldHighlight = highlight;
		}
	}

	public void StartHighlight()
	{
		// A speed halfway through the range gives 0.5 * 0.8 + 0.2 = 0.6; the floor of 0.2 keeps
		// even slow turbo bounces visible.
		currMaxHighlight = ball.megaBounceVelocityRange.InverseLerp(ball.rb2d.velocity.magnitude) * 0.8f + 0.2f;
		highlightTween.RestartTween();
	}

	void Update()
	{
		if (!isActiveAndEnabled)
			return;

		// Recreates missing references, so a Start that hasn't run yet does not stop the highlight
		// from updating.
		if (propBlock == null)
			propBlock = new MaterialPropertyBlock();
		if (meshRenderer == null)
            meshRenderer = GetComponent<MeshRenderer>();

		if (meshRenderer != null && oldHighlight != highlight)
		{
			UpdateShader();
		}

		if(highlightTween.Updating)
		{
			highlightTween.UpdateTween();
			SetHighlight(highlightTween.WithEasing(TweenEasing.Sin) * currMaxHighlight);
		}
	}
}
