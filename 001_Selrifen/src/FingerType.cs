public enum FingerType
{
}
