/*
 * Adds nothing to MatchVariant; all of its behavior comes from the base class.
 */
using UnityEngine;

public class MatchVariantBreakableShutter : MatchVariant
{

}
