/*
 * Captures the object's local position, rotation and scale, the Rigidbody2D's position, velocity
 * and kinematic flag, and the Rigidbody's velocity and kinematic flag, and ResetState writes them
 * back. The mode field decides which steps run on their own: the save in Awake, the reset in
 * OnDisable, or both. Whatever the mode leaves out has to come from calls to SaveState and
 * ResetState.
 */
using UnityEngine;

namespace Resetables
{
    /// <summary>
    /// Puts its object back as it was saved: the transform and, where the object has them, its
    /// Rigidbody2D and Rigidbody. The mode decides when that happens on its own.
    /// </summary>
    public class ResetableObject : MonoBehaviour, IResetable
    {
        /// <summary>
        /// Automatic saves in Awake and resets on disable, ManualSave only saves in Awake, and
        /// ManualReset only resets on disable; any other value does neither.
        /// </summary>
        public ResetableMode mode;

        Rigidbody2D rb2d;
        Rigidbody rb;
        Vector3 localPosition;
        Quaternion localRotation;
        Vector3 localScale;
        Vector2 position2D;
        Vector2 velocity2D;
        bool kinematic2D;
        bool kinematic;
        Vector3 velocity;

        void Awake()
        {
            // Both bodies are looked up only here, so a body added after Awake is neither saved
            // nor reset.
            rb2d = GetComponent<Rigidbody2D>();
            rb = GetComponent<Rigidbody>();
            if (mode == ResetableMode.Automatic || mode == ResetableMode.ManualSave)
                SaveState();
        }

        void OnDisable()
        {
            if (mode == ResetableMode.Automatic || mode == ResetableMode.ManualReset)
                ResetState();
        }

        public void SaveState()
        {
            localPosition = transform.localPosition;
            localRotation = transform.localRotation;
            localScale = transform.localScale;
            if (rb2d != null)
            {
                // The 2D body's world position is kept as well as the local transform. The 3D body
                // keeps no position, so its pose comes back through the transform alone.
                position2D = rb2d.position;
                velocity2D = rb2d.velocity;
                kinematic2D = rb2d.isKinematic;
            }
            if (rb != null)
            {
                kinematic = rb.isKinematic;
                velocity = rb.velocity;
            }
        }

        /// <summary>
        /// Until SaveState has run, the fields hold their defaults, so a ManualReset object
        /// disabled before any save gets zero position and zero scale.
        /// </summary>
        public void ResetState()
        {
            transform.localPosition = localPosition;
            transform.localRotation = localRotation;
            transform.localScale = localScale;
            if (rb2d != null)
            {
                rb2d.isKinematic = kinematic2D;
                rb2d.position = position2D;
                rb2d.velocity = velocity2D;
            }
            if (rb != null)
            {
                rb.isKinematic = kinematic;
                rb.velocity = velocity;
            }
        }
    }
}
