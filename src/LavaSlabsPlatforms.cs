/*
 * Moves seven slab rigidbodies between formations of seven normalized heights. Each transition
 * snapshots the current heights, and FixedUpdate eases them toward the target over a duration,
 * setting each slab's y from range via MovePosition. Random picks take one of the first two
 * formations and rotate it to the array end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LavaSlabsFormation
{
    public float[] positions = new float[7];
    
    /// <summary>
    /// Seven values are used as given, and four are mirrored into a symmetric row, so (1,1,0.8,0)
    /// gives 1,1,0.8,0,0.8,1,1. Any other non-empty length fills all seven with its first value,
    /// and an empty call keeps seven zeros.
    /// </summary>
    public LavaSlabsFormation(params float[] positions)
    {
       if(positions.Length == 7)
       {
          this.positions = positions;
          return;
       }
       if(positions.Length == 4)
       {
          for(int i = 0; i < 4; i++)
          {
             this.positions[i] = positions[i];
          }
          
          for(int i = 4; i < 7; i++)
          {
             this.positions[i] = positions[6 - i];
          }
          return;
       }
       if(positions.Length >= 1)
       {
          for(int i = 0; i < 7; i++)
          {
             this.positions[i] = positions[0];
          }
       }
    }
}

public class LavaSlabsPlatforms : MonoBehaviour
{
    private float[] positions = new float[7];
    [SerializeField]
    private Rigidbody2D[] slabs = new Rigidbody2D[7];
    
    [SerializeField]
    private MinMax range = new MinMax(-15, -8.7845f);
    public float transitionDuration = 5;
    private float currentDuration = 5f;

    private LavaSlabsFormation startFormation = new LavaSlabsFormation(
       -1, -0.6f, -0.3f, 0.15f   
    );

    private LavaSlabsFormation flatFormation = new LavaSlabsFormation(
       1
    );

    private LavaSlabsFormation[] formations = new LavaSlabsFormation[]
    {
       new LavaSlabsFormation(1, 1, 0.8f, 0),
       new LavaSlabsFormation(0, 0.8f, 1, 1),
       new LavaSlabsFormation(0, 1, 0.8f, 0.6f),
       new LavaSlabsFormation(1, 0, 0.8f, 1),
       new LavaSlabsFormation(1, 0.8f, 0, 0.8f)
    };

    private float[] lastPositions = new float[7];

    void Awake()
    {
       currentDuration = transitionDuration;
    }

    private float tween;
    private bool tweening;
    private LavaSlabsFormation target; 
    
    /// <summary>
    /// tween advances by fixedDeltaTime / duration, so 5 s at 0.02 s steps takes 250 steps, and a
    /// zero duration finishes in one step; tween returns to 0 once the target is reached.
    /// </summary>
    void FixedUpdate()
    {
       if (tweening)
       {
       if (currentDuration > 0)
       {
          tween += Time.fixedDeltaTime / currentDuration; 
       }
       else
       {
          tween = 1;
       }
           
       if (tween >= 1)
       {
          tween = 1;
          tweening = false;
       }

       for (int i = 0; i < positions.Length; i++)
       {
          positions[i] = Mathf.Lerp(
             lastPositions[i], 
             target.positions[i], 
             QuadraticEaseInOut(tween)
          );
         
          ApplySlabPosition(i);
       }
    
       if (!tweening)
       {
          tween = 0;
       }
       }
    }

    void ApplySlabPosition(int i)
    {
       Vector2 position = slabs[i].position;
       position.y = range.LerpUnclamped(positions[i]);
       slabs[i].MovePosition(position);
    }

    public void TransitionToNextFormation()
    {
       StartTransitionToward(ChooseRandomFormation());
    }      

    public void StartTransitionToward(int i)
    {
       StartTransitionToward(formations[i]);
    }

    public void StartTransitionToward(LavaSlabsFormation formation)
    {
       StartTransitionToward(formation, transitionDuration);
    }

    /// <summary>
    /// Snapshotting the current heights lets a new transition start from wherever an unfinished one
    /// left the slabs.
    /// </summary>
    public void StartTransitionToward(LavaSlabsFormation formation, float duration)
    {
       tween = 0;
       positions.CopyTo(lastPositions, 0);
       target = formation;
       currentDuration = duration;
       tweening = true;
    }

    LavaSlabsFormation ChooseRandomFormation()
    {
       // Random.Range with ints excludes the maximum, so only index 0 or 1 is picked; moving that
       // entry to the end keeps it from being picked next time.
       int index = UnityEngine.Random.Range(0, 2);
       LavaSlabsFormation output = formations[index];
       MoveToArrayEnd(index);
       return output;
    }

    /// <summary>
    /// Shifts later entries left by one: [A,B,C,D,E] with index 1 becomes [A,C,D,E,B]. The last
    /// index is left alone.
    /// </summary>
    public void MoveToArrayEnd(int index)
    {
       if (index >= formations.Length - 1) return;
       
       LavaSlabsFormation temp = formations[index];
       for (int i = index + 1; i < formations.Length; i++)
       {
          formations[i - 1] = formations[i];
       }

       formations[formations.Length - 1] = temp;
    }

    public void SetBottomFormation()
    {
       StartTransitionToward(startFormation, 0f);
    }

    public void SetFlat()
    {
       StartTransitionToward(flatFormation, 1.5f);
    }

    /// <summary>
    /// A p of 0.25 gives 0.125 and 0.75 gives 0.875, and both halves give 0.5 at p = 0.5.
    /// </summary>
    public static float QuadraticEaseInOut(float p)
    {
       if (p < 0.5)
       {
          return 2 * p * p;
       }
       else
       {
          return -2 * p * p + 4 * p - 1;
       }
    }
}
