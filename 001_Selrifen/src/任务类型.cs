public enum 任务类型
{
}
