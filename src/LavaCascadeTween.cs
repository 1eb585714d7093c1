/*
 * Drives a lava cascade from one progress slider, also in edit mode: light intensity scales with
 * it, the first 0.4 of progress fills the shader's _FallProgress, the rest raises the lava
 * surface, and particles play above 0.9; nothing is reapplied while progress is unchanged.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class LavaCascadeTween : MonoBehaviour
{
	[Range(0, 1)]
    public float progress;
    public Light pointLight;
    public float lightMaxIntensity;
    public Material cascade;
    public Transform lavaSurface;
    public MinMax lavaSurfaceY;
    public ParticleSystem particles;

    private float lastProgress = -1;
    
    void Update()
    {
       if(progress == lastProgress)
       {
          return;
       }
       
       if(pointLight != null)
       {
          pointLight.intensity = lightMaxIntensity * progress;
       }

       if(cascade != null)
       {
          cascade.SetFloat("_FallProgress", Mathf.InverseLerp(0, 0.4f, progress));
       }

       if(lavaSurface != null) 
       {
           Vector3 localPosition = lavaSurface.localPosition;
           // At 0.7 the fall value is clamped to 1 and the surface sits halfway: InverseLerp(0.4,
           // 1, 0.7) is 0.5.
           localPosition.y = lavaSurfaceY.Lerp(Mathf.InverseLerp(0.4f, 1, progress));
           lavaSurface.localPosition = localPosition;
       }

       if(particles != null)
       {
           if(!particles.isPlaying && progress > 0.9f)
           {
              particles.Play();
           }
           if(particles.isPlaying && progress < 0.9f)
           {
              particles.Stop();
           }
       }
       
       lastProgress = progress;
    }
}
