public enum HeadType
{
    AllIcon,
}
