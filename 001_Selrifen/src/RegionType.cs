/// <summary>
/// Region a server belongs to.
/// </summary>
public enum RegionType
{
    None,
}
