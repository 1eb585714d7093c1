using System;
using UnityEngine;

namespace Variants
{
    /// <summary>
    /// A variant's share of the draw: its weight among the variants of an allowed rarity, and how
    /// many times it has been played since the game started.
    /// </summary>
    [CreateAssetMenu(menuName = "Scriptable Assets/Variants/Proba Block")]
    public class ProbaBlock : ScriptableObject
    {
        public Rarity rarity = Rarity.Classic;
        public float probability = 1f;

        [NonSerialized]
        public int totalPlayCount;

        public MatchVariant variant { get; set; }
    }
}
