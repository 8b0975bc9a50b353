using UnityEngine;
using Tools;

namespace Tools
{
    /// <summary>
    /// Methods for the Rigidbody class.
    /// </summary>
    public static class RigidbodyExtensions
    {
        /// <summary>
        /// Determines whether other Rigidbody is moving toward this one or not.
        /// </summary>
        public static bool IsClosing(this Rigidbody rb, Rigidbody target)
        {
            // Relative velocity is dotted with the offset from rb to target, and a negative result
            // means the gap shrinks. E.g. target at (5,0,0) moving at (-1,0,0) with rb still gives
            // -5, so it is closing.
            return (target.velocity - rb.velocity).Dot(target.transform.PositionRelativeTo(rb.transform)) < 0f;
        }

        /// <summary>
        /// Turn the Rigidbody in the specified direction using the 
        /// Quaternion rotation value to adjust the Rigidbody's velocity
        /// and its Transform.
        /// The rotation should be created relative to world space axis (e.g. transform.up)
        /// </summary>
        public static void Turn(this Rigidbody rb, Quaternion q)
        {
            rb.velocity = q * rb.velocity;
            rb.transform.rotation = q * rb.transform.rotation;
        }
    }
}
