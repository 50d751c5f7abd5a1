using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// A script-side table: SValue keys to SValue values.
    /// </summary>
    public class DataTable : Dictionary<SValue, SValue>
    {
    }
}
