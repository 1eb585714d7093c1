/*
 * Shows a bobbing bubble that displays a dedicated camera's view while the toaster model sinks
 * below a height limit. Awake points bubbleCamera at a new 256x256 render texture and feeds it to
 * cameraRenderer as _MainTex through a property block. OnEnable subscribes to the toaster's
 * rescale and colour events and applies the current values at once, because neither event has
 * fired yet. Update then shows, hides and places the bubble each frame.
 */
using UnityEngine;

public class SmashBubble : MonoBehaviour
{
	[Header("Camera")]
	public Transform cam;
	public Toaster toaster;
	[Header("Bubble")]
	public GameObject bubble;
	public Camera bubbleCamera;
	public SpriteRenderer background;
	public MeshRenderer cameraRenderer;
	private float yLimit;
	[Header("BubblePos")]
	public float posY;
	public float posZ;
	[Header("BubbleColor")]
	public Color[] colors;
	private RenderTexture renderTexture;
	private MaterialPropertyBlock propertyBlock;

	private void Awake()
	{
		renderTexture = new RenderTexture(256, 256, 32, RenderTextureFormat.ARGB32);
		bubbleCamera.targetTexture = renderTexture;
		propertyBlock = new MaterialPropertyBlock();
		cameraRenderer.GetPropertyBlock(propertyBlock);
		propertyBlock.SetTexture("_MainTex", renderTexture);
		cameraRenderer.SetPropertyBlock(propertyBlock);
	}

	private void OnEnable()
	{
		toaster.AfterRescale += UpdateScale;
		toaster.OnChangeColor += UpdateColor;
		UpdateScale(VariantModifiers.CurrentScale);
		UpdateColor(toaster.currColor);
	}

	private void OnDisable()
	{
		toaster.AfterRescale -= UpdateScale;
		toaster.OnChangeColor -= UpdateColor;
	}

	private void OnDestroy()
	{
		// Releases the render texture made in Awake, which Unity does not free on its own.
		Destroy(renderTexture);
	}

	/// <summary>
	/// Three scale bands each pair a height limit with a bubble size. A larger toaster (scale &gt;
	/// 1) gets a half-size bubble and the lowest limit, -9. A smaller one gets a 1.5x bubble and a
	/// limit of -7.663.
	/// </summary>
	public void UpdateScale(float scale)
	{
		if (scale > 1f)
		{
			yLimit = -9f;
			transform.localScale = Vector3.one * 0.5f;
			return;
		}

		if (scale == 1f)
		{
			yLimit = -8.313f;
			transform.localScale = Vector3.one;
			return;
		}

		if (scale < 1f)
		{
			yLimit = -7.663f;
			transform.localScale = Vector3.one * 1.5f;
		}
	}

	public void UpdateColor(ToasterColor toasterColor)
	{
		// The enum value is the index, so `colors` needs one entry per ToasterColor value, in enum
		// order.
		background.color = colors[(int)toasterColor];
	}

	private void Update()
	{
		if (toaster.Hidden)
		{
			bubble.SetActive(false);
			return;
		}

		bubble.SetActive(toaster.modelParentObj.position.y < yLimit);
		if (!bubble.activeSelf)
		{
			return;
		}

		cam.rotation = Quaternion.identity;
		// The bubble follows the toaster's x and bobs around posY by ±1/15 units at 2 radians per
		// second.
		bubble.transform.position = new Vector3(toaster.modelParentObj.position.x, Mathf.Sin(Time.time * 2f) / 15f + posY, posZ);
		bubble.transform.rotation = Quaternion.identity;
	}
}
