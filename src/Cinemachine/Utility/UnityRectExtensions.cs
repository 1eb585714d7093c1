using UnityEngine;

namespace Cinemachine.Utility
{
    /// <summary>
    /// Helper functions for doing operations with Rects
    /// </summary>
    public static class UnityRectExtensions
    {
        /// <summary>
        /// Get a new rect whose size is enlarged or reduced by a delta vector, with the origin staying fixed
        /// </summary>
        /// <param name="r">This Rect</param>
        /// <param name="delta">How much to modify the width and height of the Rect</param>
        /// <returns>A new rect whose increased/decreased size reflects the delta</returns>
        public static Rect Inflated(this Rect r, Vector2 delta)
        {
            // Delta is added on every side, so the centre stays fixed and the origin moves. For
            // example, (0,0,10,10) with (1,2) gives (-1,-2,12,14).
            return new Rect(r.xMin - delta.x, r.yMin - delta.y, r.width + delta.x * 2, r.height + delta.y * 2);
        }
    }
}
