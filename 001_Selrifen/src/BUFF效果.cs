namespace CardGame.Resource
{
    /// <summary>
    /// GM命令添加的BUFF(t_toolsbuf 的 id)
    /// </summary>
    public enum BUFF效果
    {
        跳过下次铲子 = 1,
        攻击翻倍 = 2,
        随机获得一张牌 = 3,
    }
}
