public enum NewRankType
{
    RANK_JIFEN = 1,
    RANK_ZHOUSAI = 2,
}
