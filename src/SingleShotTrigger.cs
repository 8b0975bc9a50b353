using UnityEngine;

/// <summary>
/// Trigger that can fire only once
/// </summary>
public class SingleShotTrigger : TaskTrigger
{
    /// <summary>
    /// Hides the object after the base interaction so it cannot fire again.
    /// </summary>
    public override void Interaction()
    {
        // single shot...
        base.Interaction();
        gameObject.SetActive(false);
    }
}
