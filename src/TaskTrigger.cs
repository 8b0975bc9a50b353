using UnityEngine;

public class TaskTrigger : MonoBehaviour, IGameInteraction
{
    public virtual void Interaction()
    {
        // Null when the current task is not a NumerousGoalsTask; ++ then does nothing.
        var t = Player.CurrentTask as TaskSystem.NumerousGoalsTask;
        t++;
    }
}
