/*
 * Applies meshColor to the renderer's "_Color" through a MaterialPropertyBlock, so the shared
 * material is not changed. SetColor applies it at once. Update also catches direct edits,
 * including in edit mode: it re-fetches a missing block or renderer and reapplies whenever
 * meshColor differs from the last color applied.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MaterialColor : MonoBehaviour
{
	protected MeshRenderer mr;
	protected MaterialPropertyBlock propBlock;
	protected Color oldColor;

	public Color meshColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

	protected virtual void Awake()
	{
		propBlock = new MaterialPropertyBlock();
	}

	void Start()
	{
		mr = GetComponent<MeshRenderer>();
		UpdateColor();
	}

	public void SetColor(Color newColor)
    {
		meshColor = newColor;
		UpdateColor();
    }

	protected virtual void UpdateColor()
	{
		if (mr != null)
		{
			mr.GetPropertyBlock(propBlock);
			propBlock.SetColor("_Color", meshColor);
			mr.SetPropertyBlock(propBlock);
			oldColor = meshColor;
		}
	}

	protected virtual void Update()
	{
		if(propBlock == null)
			propBlock = new MaterialPropertyBlock();
		if (mr == null)
			mr = GetComponent<MeshRenderer>();
		if (mr != null && oldColor != meshColor)
        {
			UpdateColor();
        }
	}
}
