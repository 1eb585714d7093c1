/*
 * Tints a model by writing the ToasterColor enum as the float "_Team" into per-material property
 * blocks, so the material assets themselves are not changed. GetRenderers, run in Awake, records
 * every renderer material slot whose shader name contains "4 Colors". UpdateColor then pushes the
 * value to those slots on enable, from SetColor, or when called directly after setting color. The
 * component also runs in edit mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;


[ExecuteInEditMode]
public class ToasterColorSet : MonoBehaviour
{
	[System.Serializable]
	private struct PropertyBlockTarget
	{
		public MeshRenderer meshRenderer;
		public int materialIndex;
		public MaterialPropertyBlock propertyBlock;
		public Material material;

		public PropertyBlockTarget(MeshRenderer _meshRenderer, int _matIndex, Material _material)
		{
			this.meshRenderer = _meshRenderer;
			this.materialIndex = _matIndex;
			this.material = _material;
			propertyBlock = new MaterialPropertyBlock();
		}
	}

	#region MEMBERS
	public ToasterColor color;
	#endregion

	#region PRIVATE FIELDS
	private List<PropertyBlockTarget> props = new List<PropertyBlockTarget>();
	private MeshRenderer[] renderers;
	#endregion

	#region METHODS
	private void Awake()
	{
		GetRenderers();
	}
	private void OnEnable()
	{
		UpdateColor();
	}
	public void SetColor(ToasterColor _color)
	{
		this.color = _color;
		UpdateColor();
	}
	public void UpdateColor()
	{
		for (int i = 0; i < props.Count; i++)
		{
			if (props[i].propertyBlock != null)
			{
				props[i].meshRenderer.sharedMaterials[props[i].materialIndex] = props[i].material;
				props[i].meshRenderer.GetPropertyBlock(props[i].propertyBlock, props[i].materialIndex);
				// The enum is written as its numeric value, so a value of 2 becomes 2.0.
				props[i].propertyBlock.SetFloat("_Team", (int)color);
				props[i].meshRenderer.SetPropertyBlock(props[i].propertyBlock, props[i].materialIndex);
			}
		}
	}

	public void GetRenderers()
	{
		renderers = GetComponentsInChildren<MeshRenderer>();
		// Cleared first so that a repeated call does not add duplicate targets.
		props.Clear();

		for (int j = 0; j < renderers.Length; j++)
		{
			for (int y = 0; y < renderers[j].sharedMaterials.Length; y++)
			{
				if (renderers[j].sharedMaterials[y] != null && renderers[j].sharedMaterials[y].shader != null && renderers[j].sharedMaterials[y].shader.name.Contains("4 Colors"))
				{
					props.Add(new PropertyBlockTarget(renderers[j], y, renderers[j].sharedMaterials[y]));
				}
			}
		}
	}
	#endregion
}
