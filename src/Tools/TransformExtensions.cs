using UnityEngine;

namespace Tools
{
    /// <summary>
    /// Methods for the Transform class.
    /// </summary>
    public static class TransformExtensions
    {
        /// <summary>
        /// Gets the forward direction toward another transform with a length of 1.
        /// </summary>
        public static Vector3 DirectionTo(this Transform transform, Transform other)
        {
            // If both positions coincide, normalizing the zero vector yields the zero vector.
            return (other.position - transform.position).normalized;
        }

        /// <summary>
        /// Gets the forward direction of this transform towards a position, 
        /// always with a length of 1.
        /// </summary>
        public static Vector3 DirectionTo(this Transform transform, Vector3 worldSpacePosition)
        {
            return (worldSpacePosition - transform.position).normalized;
        }

        /// <summary>
        /// Gets the forward direction from another transform with a length of 1.
        /// </summary>
        public static Vector3 DirectionFrom(this Transform transform, Transform other)
        {
            return (transform.position - other.position).normalized;
        }

        /// <summary>
        /// Gets the forward direction of this transform from a position,
        /// always with a length of 1.
        /// </summary>
        public static Vector3 DirectionFrom(this Transform transform, Vector3 worldSpacePosition)
        {
            return (transform.position - worldSpacePosition).normalized;
        }

        /// <summary>
        /// Gets the vector that gets this Transform from its coords to another.
        /// </summary>
        public static Vector3 PositionRelativeTo(this Transform transform, Vector3 worldSpacePosition)
        {
            // The result is this position minus the given one, so it points from the given point
            // to this transform: (3,0,0) and (1,0,0) give (2,0,0).
            return transform.position - worldSpacePosition;
        }

        /// <summary>
        /// Gets the vector that gets this Transform from its coords to another.
        /// </summary>
        public static Vector3 PositionRelativeTo(this Transform transform, Transform other)
        {
            return transform.PositionRelativeTo(other.position);
        }

        /// <summary>
        /// Gets a random child from this Transform.
        /// </summary>
        public static Transform RandomChild(this Transform t)
        {
            // The integer Random.Range excludes its upper bound, so the index is always valid. At
            // least one child is required.
            return t.GetChild(Random.Range(0, t.childCount));
        }
    }
}
