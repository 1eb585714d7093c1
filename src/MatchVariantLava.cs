/*
 * Lava variant. On start it sinks the ground visual to y -10, shakes the camera, sets the slabs to
 * the bottom formation and then raises them flat, and fades the ambient light toward lightColor.
 * When the ball is fired it waits firstWait, shows formation 0, then cycles random formations
 * every totalFormationDuration until StopVariant unhooks events, stops coroutines and restores the
 * ground and light.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MatchVariantLava : MatchVariant
{
    private Color defaultLightColor;
    public Color lightColor;
    private float t;
    private bool tweenColor;
    public LavaSlabsPlatforms platforms;
    public float firstWait;
    public float formationDuration;
    public BurningArea burningArea;
    public AnimatorHideable drawTV;

    private float floorPosBase;

    protected override void Awake()
    {
       base.Awake();
       
       defaultLightColor = RenderSettings.ambientLight;
    }
    
    /// <summary>
    /// Transition time plus hold time; for example, 5 + 3 gives a new formation every 8 s.
    /// </summary>
    private float totalFormationDuration
    {
       get
       {
          return platforms.transitionDuration + formationDuration;
       }
    }

    void Update()
    {
      if (t < 1 && tweenColor && IsCurrent)
      {
         // A rate of 0.4 per second completes the fade in 2.5 s, and it only advances while this
         // variant is current.
         t += Time.deltaTime * 0.4f;
         if (t > 1)
         {
            t = 1;
         }
         RenderSettings.ambientLight = Color.Lerp(defaultLightColor, lightColor, t); 
      }        
    }

    public override void StartVariant()
    {
       base.StartVariant();
       
       Match.FireBall += StartFirstLoop;
       burningArea.OnDamageDealed += OnDamageDealed;
       drawTV.HideInstant();

       if (MatchTerrain.Current != null)
       {
          floorPosBase = MatchTerrain.Current.groundVisual.transform.localPosition.y;
          MatchTerrain.Current.groundVisual.transform.DOLocalMoveY(-10, 1.3f);
       }
       
       CameraShake.RemoteConstantShake(2.8f, 0.75f);
       
       StartCoroutine(StartTimer());

       StartLightTween();
    }

    public override void StopVariant()
    {
       base.StopVariant();
       
       Match.FireBall -= StartFirstLoop;
       burningArea.OnDamageDealed -= OnDamageDealed;
       StopAllCoroutines();
       
       if (MatchTerrain.Current != null)
       {
          MatchTerrain.Current.groundVisual.transform.DOLocalMoveY(floorPosBase, 0);
       }

       RenderSettings.ambientLight = defaultLightColor;
    }

    public void OnDamageDealed()
    {
       if (Ball.Shown.Count > 0)
       {
          ToasterDeathOutcomeManager.ProcessOutcome(this, platforms.SetFlat, null, drawTV.Show);
       }
    }

    private void StartLightTween()
    {
       t = 0;
       tweenColor = true;
    }

    /// <summary>
    /// The bottom formation is set with zero duration and, one frame later, replaced by a 1.5 s
    /// transition to flat.
    /// </summary>
    IEnumerator StartTimer()
    {
       platforms.SetBottomFormation();
       yield return null;
       platforms.SetFlat();
    }

    public void StartFirstLoop()
    {
       StartCoroutine(FirstLoop());
    }

    IEnumerator FirstLoop()
    {
       yield return new WaitForSeconds(firstWait);
       platforms.StartTransitionToward(0);
       // Moving formation 0 to the end keeps the random picks from choosing it right after.
       platforms.MoveToArrayEnd(0);
       yield return new WaitForSeconds(totalFormationDuration);
       StartCoroutine(MainLoop());
    }
    
    IEnumerator MainLoop()
    {
       platforms.TransitionToNextFormation();
       yield return new WaitForSeconds(totalFormationDuration);
       StartCoroutine(MainLoop());
    }
}
