/*
 * Pushes intensity into the renderer's _Intensity through a MaterialPropertyBlock, also in edit
 * mode. Update recovers a missing block or renderer and writes only when intensity differs from
 * the last value written, while SetIntensity writes at once.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class ToastGhostColor : MonoBehaviour
{
	protected void Awake()
	{
		if (mr == null)
		{
			mr = GetComponent<MeshRenderer>();
		}
		propBlock = new MaterialPropertyBlock();
		if (mr != null)
		{
			mr.GetPropertyBlock(propBlock);
		}
	}
    
	public void SetIntensity(float _intensity)
	{
		intensity = _intensity;
		UpdateColor();
	}
    
	protected void UpdateColor()
	{
		if (mr != null)
		{
			// Reading the block first keeps any other properties already set on the renderer.
			mr.GetPropertyBlock(propBlock);
			propBlock.SetFloat("_Intensity", intensity);
			mr.SetPropertyBlock(propBlock);
			oldIntensity = intensity;
		}
	}
    
	protected void Update()
	{
		if (propBlock == null)
		{
			propBlock = new MaterialPropertyBlock();
		}
		if (mr == null)
		{
			mr = GetComponent<MeshRenderer>();
		}
		if (mr != null && intensity != oldIntensity)
		{
			UpdateColor();
		}
	}

	protected MeshRenderer mr;
	protected MaterialPropertyBlock propBlock;
	[Range(0f, 1f)]
	public float intensity;
	private float oldBurn;
	private float oldFire;
	private float oldIntensity;
}
