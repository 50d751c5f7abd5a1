namespace BehaviorTree
{
    public enum TerminalNodeStatus
    {
        Ready,
        Running,
        Finish,
    }
}
