using System.Collections.Generic;

/// <summary>
/// Dictionary with a cursor: Begin() takes a copy of the entries, so the map may change while a
/// Next() loop walks it.
/// </summary>
public class Map<K, V> : Dictionary<K, V>
{
    List<KeyValuePair<K, V>> mCursorItems = new List<KeyValuePair<K, V>>();
    int mCursor = -1;

    public K Key { get { return mCursorItems[mCursor].Key; } }
    public V Value { get { return mCursorItems[mCursor].Value; } }

    public void Begin()
    {
        mCursorItems.Clear();
        mCursorItems.AddRange(this);
        mCursor = -1;
    }

    public bool Next()
    {
        return ++mCursor < mCursorItems.Count;
    }
}
