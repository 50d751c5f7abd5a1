public enum 宝箱领取状态
{
    未领取,
    可以领取,
    已领取,
}
