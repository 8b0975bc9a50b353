using UnityEngine;

public static class Utility
{
    public static Ray RayForward(Camera cam)
    {
        return new Ray(cam.transform.position, cam.transform.forward);
    }

    /// <summary>
    /// Keeps the pitch of q within [-clamp, clamp] degrees.
    /// </summary>
    public static Quaternion ClampRotationAroundXAxis(Quaternion q, float clamp)
    {
        q.x /= q.w;
        q.y /= q.w;
        q.z /= q.w;
        q.w = 1f;
        var angleX = Mathf.Clamp(2f * Mathf.Rad2Deg * Mathf.Atan(q.x), -clamp, clamp);
        q.x = Mathf.Tan(0.5f * Mathf.Deg2Rad * angleX);
        return q;
    }
}
