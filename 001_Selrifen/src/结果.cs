public enum 结果
{
    成功,
    失败,
}
