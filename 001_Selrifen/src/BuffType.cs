public enum BuffType
{
    MONTH_CARD = 4,
}
