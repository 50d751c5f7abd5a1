public enum 领取任务结果枚举
{
}
