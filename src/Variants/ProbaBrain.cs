using System.Collections.Generic;
using UnityEngine;

namespace Variants
{
    /// <summary>
    /// Draws the variant of each point. Only blocks whose rarity is in
    /// MatchVariantHandler.NextPossibleVariants (a Rarity mask, every rarity at the start of a
    /// match) take part; among them each block's chance is its probability over their sum.
    /// </summary>
    [CreateAssetMenu(menuName = "Scriptable Assets/Variants/Proba Brain")]
    public class ProbaBrain : ScriptableObject
    {
        const int AllRarities = (int)(Rarity.Classic | Rarity.Advanced | Rarity.Rare);

        List<ProbaBlock> blocks = new List<ProbaBlock>();

        /// <summary>
        /// A new match may open with any rarity again.
        /// </summary>
        public void RegisterNewMatch()
        {
            MatchVariantHandler.NextPossibleVariants = AllRarities;
        }

        /// <summary>
        /// Collects the arena's variants once they are all awake (on Match.OnLevelLoaded).
        /// </summary>
        public void InitBrain()
        {
            blocks.Clear();
            foreach (var variant in MatchVariant.VariantSet)
            {
                if (variant.probabilities != null)
                    blocks.Add(variant.probabilities);
            }
        }

        public MatchVariant GetNextVariant()
        {
            var candidates = blocks.FindAll(b => ((int)b.rarity & MatchVariantHandler.NextPossibleVariants) != 0);
            if (candidates.Count == 0)
                candidates = blocks;

            float total = 0f;
            foreach (var block in candidates)
                total += block.probability;

            // The draw falls into one block of the 0..total range; the last block takes any rest.
            float draw = Random.value * total;
            ProbaBlock chosen = candidates[candidates.Count - 1];
            foreach (var block in candidates)
            {
                if (draw < block.probability)
                {
                    chosen = block;
                    break;
                }
                draw -= block.probability;
            }

            chosen.totalPlayCount++;
            return chosen.variant;
        }
    }
}
