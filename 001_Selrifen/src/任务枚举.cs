public enum 任务枚举
{
}
