using System.Text;

/// <summary>
/// String helpers shared by the file utilities.
/// </summary>
public static class StringUtils
{
    public static StringBuilder newStringBuilder
    {
        get { return new StringBuilder(); }
    }

    /// <summary>
    /// Uses '/' as the only separator.
    /// </summary>
    public static string StandardisePath(string path)
    {
        return path.Replace('\\', '/');
    }
}
