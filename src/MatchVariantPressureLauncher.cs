/*
 * A variant with no behaviour of its own; start and stop only call the base MatchVariant.
 */
using UnityEngine;

public class MatchVariantPressureLauncher : MatchVariant
{
    public override void StartVariant()
    {
        base.StartVariant();
    }

    public override void StopVariant()
    {
        base.StopVariant();
    }
}
