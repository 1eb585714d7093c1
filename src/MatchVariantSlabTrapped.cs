/*
 * Runs a variant that hides the classic ground slab. After each Match.FireBall event, it ejects a
 * random SlabTrapped from slabTrappeds and then keeps ejecting another after a wait drawn from
 * timeBeforeEject. At first the random pick leaves out the last slab in the list, and one second
 * after the ball is fired that slab joins the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MatchVariantSlabTrapped : MatchVariant
{
    [Header("SlabTrapped")]
    public MinMax timeBeforeEject;
    public List<SlabTrapped> slabTrappeds;
    /// <summary>
    /// This is the exclusive upper bound for Random.Range in EjectRandomSlab. With 5 slabs it is 4
    /// at start, so only indices 0 to 3 can be picked, and it becomes 5 after the one-second delay.
    /// </summary>
    int slabTrappedsCount = 0;

    public override void StartVariant()
    {
        base.StartVariant();

        MatchTerrain.Current.classicGroundSlab.gameObject.SetActive(false);

        Match.FireBall += StartMechanism;

        slabTrappedsCount = (slabTrappeds.Count-1);

        // Stops any ejection coroutines left running on this object from an earlier run.
        StopAllCoroutines();
    }

    void StartMechanism()
    {
        StartCoroutine(ActiveLastSlabAfterLauncherFullyRemove());
        StartCoroutine(EjectRandomSlab());
    }

    IEnumerator ActiveLastSlabAfterLauncherFullyRemove()
    {
        yield return new WaitForSeconds(1f);
        slabTrappedsCount = slabTrappeds.Count;
    }

    IEnumerator EjectRandomSlab()
    {
        slabTrappeds[Random.Range(0, slabTrappedsCount)].Eject();
        yield return new WaitForSeconds(timeBeforeEject.GetRandomValue());
        // Each pass starts the next one as a new coroutine, so ejections keep coming at intervals
        // drawn fresh from timeBeforeEject each time.
        StartCoroutine(EjectRandomSlab());
    }

    public override void StopVariant()
    {
        base.StopVariant();

        StopCoroutine(EjectRandomSlab());

        MatchTerrain.Current.classicGroundSlab.gameObject.SetActive(true);

        Match.FireBall -= StartMechanism;
    }
}
