using UnityEngine;

namespace Cinemachine.Utility
{
    /// <summary>
    /// Helper functions for doing operations with Quaternions
    /// </summary>
    public static class UnityQuaternionExtensions
    {
        /// <summary>
        /// Variant of Slerp that attempts to preserve world 'up'.
        /// Amazingly, Unity doesn't have this built in.
        /// Called repeatedly, this behaves like Damp.
        /// </summary>
        /// <param name="qA">Start value, as a Quaternion</param>
        /// <param name="qB">End value, as a Quaternion</param>
        /// <param name="t">Interpolation ratio</param>
        /// <param name="up">The worls 'up' direction</param>
        /// <returns>Slerp'ed value, Slerp'ed with spherical interpolation</returns>
        public static Quaternion SlerpWithReferenceUp(
            Quaternion qA, Quaternion qB, float t, Vector3 up)
        {
            // Project the rotations onto the up plane 
            Vector3 f1 = (qA * Vector3.forward).ProjectOntoPlane(up);
            Vector3 f2 = (qB * Vector3.forward).ProjectOntoPlane(up);
            // If either forward lies almost along up, its projection vanishes and LookRotation has
            // no heading. Plain Slerp is used instead.
            if (f1.AlmostZero() || f2.AlmostZero())
                return Quaternion.Slerp(qA, qB, t);

            // qA's flattened heading is the shared frame, so u1 and u2 are both expressed relative
            // to it.
            Quaternion q1 = Quaternion.LookRotation(f1, up);
            Quaternion u1 = Quaternion.Inverse(q1) * qA;
            Quaternion u2 = Quaternion.Inverse(q1) * qB;
            Vector3 e1 = u1.eulerAngles;
            Vector3 e2 = u2.eulerAngles;
            // LerpAngle takes the short way across 0/360 per axis. For example, 350 to 10 at t=0.5
            // gives 360, which is the same as 0.
            return q1 * Quaternion.Euler(
                Mathf.LerpAngle(e1.x, e2.x, t),
                Mathf.LerpAngle(e1.y, e2.y, t),
                Mathf.LerpAngle(e1.z, e2.z, t));
        }

        /// <summary>
        /// Returns this quaternion with a magnitude of 1
        /// </summary>
        /// <param name="q">This quaternion</param>
        /// <returns>Normalized version of the quaternion</returns>
        public static Quaternion Normalized(this Quaternion q)
        {
            // Normalised as a plain 4-vector. A zero quaternion stays zero.
            Vector4 v4 = new Vector4(q.x, q.y, q.z, q.w).normalized;
            return new Quaternion(v4.x, v4.y, v4.z, v4.w);
        }

        /// <summary>
        /// Get the Euler angle values that represent the direction of the 
        /// target as seen by the camera.
        /// These are angles that will be passed to the RotateWithFreeLook method
        /// in order to obtain the specified camera rotation.
        /// </summary>
        /// <param name="orient">Orientation of the virtual camera mechanism</param>
        /// <param name="lookAtDir">The direction we want to look in</param>
        /// <param name="worldUp">Worldspace up direction</param>
        /// <returns>Angles to pass to RotateWithFreeLook() to obtain this 
        /// Target world direction</returns>
        public static Vector2 GetCameraRotationToTarget(
            this Quaternion orient, Vector3 lookAtDir, Vector3 worldUp)
        {
            // A zero direction has no angles, so no rotation is returned.
            if (lookAtDir.AlmostZero())
                return Vector2.zero;

            // Working in camera space makes Vector3.forward the camera's own forward, so the
            // angles are relative to the current orientation.
            Quaternion toCameraSpace = Quaternion.Inverse(orient);
            Vector3 up = toCameraSpace * worldUp;
            lookAtDir = toCameraSpace * lookAtDir;

            // horizontal
            float hAngle = 0;
            Vector3 hNormal = lookAtDir.ProjectOntoPlane(up);
            if (!hNormal.AlmostZero())
            {
                Vector3 forward = Vector3.forward.ProjectOntoPlane(up);
                // The camera forward is almost parallel to up, so down or up is substituted as a
                // reference and the horizontal angle stays defined.
                if (forward.AlmostZero())
                {
                    // look-at is almost parallel to up
                    if (Vector3.Dot(forward, up) > 0)
                        forward = Vector3.down.ProjectOntoPlane(up);
                    else
                        forward = Vector3.up.ProjectOntoPlane(up);
                }
                // Signed about up, so pans to either side get opposite signs.
                hAngle = forward.SignedAngle(hNormal, up);
            }

            // vertical
            var q = Quaternion.AngleAxis(hAngle, up);
            // Tilt is measured after undoing the pan, about the panned right axis, so the two
            // angles do not mix.
            float vAngle = (q * Vector3.forward).SignedAngle(lookAtDir, q * Vector3.right);

            // x is tilt and y is pan, matching rot.x and rot.y in ApplyCameraRotation.
            return new Vector2(vAngle, hAngle);
        }

        /// <summary>
        /// Apply rotations to a quaternion
        /// </summary>
        /// <param name="orient">Orientation of the virtual camera mechanism</param>
        /// <param name="rot">Rotation to apply to the orientation</param>
        /// <param name="worldUp">Worldspace axis around which the horizontal 
        /// rotation will be applied to the Virtual camera.</param>
        /// <returns>The new calculated rotation</returns>
        public static Quaternion ApplyCameraRotation(
            this Quaternion orient, Vector2 rot, Vector3 worldUp)
        {
            Quaternion q = Quaternion.AngleAxis(rot.x, Vector3.right); // tilt
            // Tilt multiplies on the right, so it is local. Pan multiplies on the left, about
            // worldUp. Swapping the order would tilt about a world axis.
            return Quaternion.AngleAxis(rot.y, worldUp) * orient * q; // pan
        }

    }
}
