/*
 * A MatchVariant subclass that adds nothing to its base.
 */
using UnityEngine;

public class MatchVariantWallToastsGoals : MatchVariant
{
}
