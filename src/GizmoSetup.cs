using System;
using UnityEngine;

/// <summary>
/// Sets the color and matrix of gizmos up for a specific usage within a using-block.
/// </summary>
public class GizmoSetup : IDisposable
{
    public GizmoSetup(Color color, Matrix4x4 matrix)
    {
        Gizmos.color = color;
        Gizmos.matrix = matrix;
    }

    public GizmoSetup(Color color)
    {
        Gizmos.color = color;
    }

    /// <summary>
    /// Resets to white and identity rather than to the previous values, so an inner block also
    /// clears an outer block's setup.
    /// </summary>
    public void Dispose()
    {
        Gizmos.color = Color.white;
        Gizmos.matrix = Matrix4x4.identity;
    }
}
