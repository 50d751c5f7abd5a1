namespace BehaviorTree
{
    public enum ParallelFinishCondition
    {
        Or,
        And,
    }
}
