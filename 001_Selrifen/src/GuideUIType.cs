public enum GuideUIType
{
    Battle,
    UI,
}
