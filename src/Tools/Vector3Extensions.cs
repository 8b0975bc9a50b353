/*
 * Extension helpers for Vector3: vertical and horizontal splits against world up, projection, dot
 * and cross wrappers, camera screen and world conversion, and raycasts from a screen point with an
 * optional predicate on the hit. A static Matrix, identity by default, can be swapped for the span
 * of a using-block through Vector3Setup, which puts the previous value back on Dispose.
 */
using System;
using UnityEngine;

namespace Tools
{
    /// <summary>
    /// Methods for the Vector3 struct.
    /// </summary>
    public static class Vector3Extensions
    {
        /// <summary>
        /// Shared by all callers; nested Vector3Setup blocks stack because each one saves the value
        /// it replaced.
        /// </summary>
        private static Matrix4x4 extensionMatrix = Matrix4x4.identity;

        /// <summary>
        /// The matrix currently set up by a Vector3Setup using-block.
        /// </summary>
        public static Matrix4x4 Matrix
        {
            get { return extensionMatrix; }
            private set { extensionMatrix = value; }
        }

        public class Vector3Setup : IDisposable
        {
            Matrix4x4 _oldMatrix;

            /// <summary>
            /// Saves the current matrix before setting the new one, so nesting identity, then A,
            /// then B unwinds as B, A, identity.
            /// </summary>
            public Vector3Setup(Matrix4x4 newMatrix)
            {
                _oldMatrix = Vector3Extensions.Matrix;
                Vector3Extensions.Matrix = newMatrix;
            }

            public void Dispose()
            {
                Vector3Extensions.Matrix = _oldMatrix;
            }
        }

        /// <summary>
        /// Creates a new vector with only the vertical (Y) part of this one.
        /// </summary>
        public static Vector3 Vertical(this Vector3 v)
        {

            // Projection onto world up keeps only the Y part: (3,4,5) gives (0,4,0).
            return Vector3.Project(v, Vector3.up);
        }

        public static Vector3 Vertical(this Vector3 v, float y)
        {
            // Adds y to the existing vertical part rather than replacing it, and drops X and Z:
            // (3,4,5) with y=2 gives (0,6,0).
            return v.Vertical() + Vector3.up * y;
        }

        public static Vector3 Horizontal(this Vector3 v)
        {
            // Zeroes Y: (3,4,5) gives (3,0,5).
            return Vector3.ProjectOnPlane(v, Vector3.up);
        }

        public static Vector3 Project(this Vector3 v, Vector3 projectTo)
        {
            return Vector3.Project(v, projectTo);
        }

        public static Vector3 ProjectOnPlane(this Vector3 v, Vector3 projectTo)
        {
            return Vector3.ProjectOnPlane(v, projectTo);
        }

        public static Vector3 ToScreen(this Vector3 v, Camera cam)
        {
            return cam.WorldToScreenPoint(v);
        }

        public static Vector3 ToWorld(this Vector3 screenPos, Camera cam)
        {
            // ScreenToWorldPoint reads z as the distance from the camera; a z of 0 on a
            // perspective camera yields the camera's own position.
            return cam.ScreenToWorldPoint(screenPos);
        }

        public static Ray ToRay(this Vector3 screenPos, Camera cam)
        {
            return cam.ScreenPointToRay(screenPos);
        }

        public static bool RaycastFromScreen(this Vector3 screenPos, Camera cam, out RaycastHit hit, float maxDistance, Int32 layerMask)
        {
            return Physics.Raycast(screenPos.ToRay(cam), out hit, maxDistance, layerMask);
        }

        public static bool RaycastFromScreen(this Vector3 screenPos, Camera cam, out RaycastHit hit, float maxDistance, Int32 layerMask, Func<RaycastHit, bool> pred)
        {
            // The predicate runs only after a hit; when it rejects, false is returned yet hit
            // still holds the rejected hit.
            if (!Physics.Raycast(screenPos.ToRay(cam), out hit, maxDistance, layerMask))
                return false;

            return pred(hit);
        }

        public static bool RaycastFromScreen(this Vector3 screenPos, Camera cam, out RaycastHit hit, float maxDistance)
        {
            return Physics.Raycast(screenPos.ToRay(cam), out hit, maxDistance);
        }

        public static bool RaycastFromScreen(this Vector3 screenPos, Camera cam, out RaycastHit hit, float maxDistance, Func<RaycastHit, bool> pred)
        {
            if (!Physics.Raycast(screenPos.ToRay(cam), out hit, maxDistance))
                return false;

            return pred(hit);
        }

        public static bool RaycastFromScreen(this Vector3 screenPos, Camera cam, out RaycastHit hit)
        {
            // Without a distance or mask, Physics.Raycast casts to infinite distance against the
            // default raycast layers.
            return Physics.Raycast(screenPos.ToRay(cam), out hit);
        }

        public static bool RaycastFromScreen(this Vector3 screenPos, Camera cam, out RaycastHit hit, Func<RaycastHit, bool> pred)
        {
            if (!Physics.Raycast(screenPos.ToRay(cam), out hit))
                return false;

            return pred(hit);
        }

        public static float Dot(this Vector3 v1, Vector3 v2)
        {
            return Vector3.Dot(v1, v2);
        }

        public static Vector3 Cross(this Vector3 v1, Vector3 v2)
        {
            return Vector3.Cross(v1, v2);
        }
    }
}
