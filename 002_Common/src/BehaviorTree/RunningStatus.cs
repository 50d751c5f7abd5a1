namespace BehaviorTree
{
    /// <summary>
    /// Result of a tick; errors are negative.
    /// </summary>
    public enum RunningStatus
    {
        ERROR_Transition = -1,
        Executing = 0,
        Finish = 1,
    }
}
