public enum JFT
{
}
