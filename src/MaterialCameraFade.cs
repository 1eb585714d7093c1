/*
 * Every frame, fades a material by camera distance. The distance from objectTransform to the
 * camera goes through fadeDistance.InverseLerp and then fadeValues.Lerp, and the result is written
 * to the material's "_Alpha" float.
 */
using UnityEngine;

public class MaterialCameraFade : MonoBehaviour 
{
	public Transform cameraTransform;
	public Transform objectTransform;

	public Material material;					
	MeshRenderer meshRenderer;
	MaterialPropertyBlock propBlock;

    public MinMax fadeDistance;
    public MinMax fadeValues;
    float alpha;

    void Start () 
	{
        // Without an assigned material, the component takes this renderer's own instanced
        // material.
        if (material == null)
            material = GetComponent<MeshRenderer>().material;
    }

    private void Update()
    {
        alpha = fadeValues.Lerp(fadeDistance.InverseLerp(GetDistance()));
        if (material != null)
        {
            material.SetFloat("_Alpha", alpha);
        }
    }

    float GetDistance()
    {
        return Vector3.Distance(objectTransform.position, CameraPos());
    }

    /// <summary>
    /// Falls back from cameraTransform to Camera.current to Camera.main, and to the world origin
    /// when none exists.
    /// </summary>
    Vector3 CameraPos()
    {
        if (cameraTransform != null)
            return cameraTransform.position;
        if (Camera.current != null)
            return Camera.current.transform.position;
        if (Camera.main != null)
            return Camera.main.transform.position;
        return Vector3.zero;
    }
}
