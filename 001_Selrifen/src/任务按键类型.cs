public enum 任务按键类型
{
    每日任务,
    周任务,
}
