/*
 * Confines a pixelation image effect to the screen area of meshRenderer. Enabling sets _Pixelate
 * to 1 and disabling sets it to 0. Each frame the renderer's bounds are projected through
 * Map.MainCamera and written to the material as screen fractions from 0 to 1.
 */
using UnityEngine;

public class PixelateHooligan : MonoBehaviour {

    public MeshRenderer meshRenderer;

    public Material imageEffect;

    private void OnEnable()
    {
        imageEffect.SetFloat("_Pixelate", 1);
    }

    private void OnDisable()
    {
        imageEffect.SetFloat("_Pixelate", 0);
    }

    void Update()
    {
        if(Map.MainCamera == null)
        {
            return;
        }

        // Only x and y are kept, so the corners are projected with z 0.
        Vector2 posMin = new Vector2(meshRenderer.bounds.min.x, meshRenderer.bounds.min.y);    
        Vector2 posMax = new Vector2(meshRenderer.bounds.max.x, meshRenderer.bounds.max.y);

        posMin = Map.MainCamera.WorldToScreenPoint(posMin);
        posMax = Map.MainCamera.WorldToScreenPoint(posMax);

        // Example: a corner at pixel 480 on a 1920-wide screen gives 0.25.
        posMin.x /= Screen.width;
        posMax.x /= Screen.width; 
        posMin.y /= Screen.height;
        posMax.y /= Screen.height;

        imageEffect.SetFloat("_MinX", posMin.x);
        imageEffect.SetFloat("_MaxX", posMax.x);
        imageEffect.SetFloat("_MinY", posMin.y);
        imageEffect.SetFloat("_MaxY", posMax.y);
    }
}
