using UnityEngine;

/// <summary>
/// Methods for various Unity classes and also generic types.
/// </summary>
public static class EssentialExtensions
{
    //--------------------------
    // Instantiate extensions
    //--------------------------

    public static T InstantiateMe<T>(this T original) where T : UnityEngine.Object
    {
        return Object.Instantiate(original);
    }

    /// <summary>
    /// These overloads wrap Object.Instantiate so a reference can clone itself, returning the clone
    /// typed as T.
    /// </summary>
    public static T InstantiateMe<T>(this T original, Vector3 position, Quaternion rotation) where T : UnityEngine.Object
    {
        return Object.Instantiate(original, position, rotation);
    }

    public static T InstantiateMe<T>(this T original, Vector3 position, Quaternion rotation, Transform parent) where T : UnityEngine.Object
    {
        return Object.Instantiate(original, position, rotation, parent);
    }

    public static T InstantiateMe<T>(this T original, Transform parent, bool worldPositionStays) where T : UnityEngine.Object
    {
        return Object.Instantiate(original, parent, worldPositionStays);
    }

    /// <summary>
    /// Passes worldPositionStays as false, so the clone keeps its local position, rotation and
    /// scale under parent.
    /// </summary>
    public static T InstantiateMe<T>(this T original, Transform parent) where T : UnityEngine.Object
    {
        return original.InstantiateMe(parent, false);
    }

    /// <summary>
    /// Runs action on obj and returns obj, so a call chain can go on.
    /// </summary>
    public static T Apply<T>(this T obj, System.Action<T> action)
    {
        action(obj);
        return obj;
    }
}
