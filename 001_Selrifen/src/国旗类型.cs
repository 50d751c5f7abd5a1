public enum 国旗类型
{
    正国旗,
    斜国旗,
}
