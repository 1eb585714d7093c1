using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A colour target that is either a sprite in the world or a UI image; the sprite is used when set.
/// </summary>
[Serializable]
public class SpriteOrImage
{
	public SpriteRenderer spriteRenderer;
	public Image image;

	public Color color
	{
		get { return spriteRenderer != null ? spriteRenderer.color : image.color; }
		set
		{
			if (spriteRenderer != null)
				spriteRenderer.color = value;
			else
				image.color = value;
		}
	}
}
