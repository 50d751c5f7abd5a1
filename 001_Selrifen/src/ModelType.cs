public enum ModelType
{
    None,
    Battle,
    Card
}
