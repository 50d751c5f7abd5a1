/*
 * Maps each key to a list of values while also keeping one flat list of every value in insertion
 * order, so values can be fetched by key or walked by index. Add appends to both lists, and both
 * removal methods delete from both.
 */
using System.Collections.Generic;
using System.Security.Policy;

public class ArrayDictionary <KEY, VALUE>
{
    private Map<KEY, List<VALUE>> mKeyValues = new Map<KEY, List<VALUE>>();
    private List<VALUE> mValues = new List<VALUE>();

    public int Count { get { return this.mValues.Count; } }

    /// <summary>
    /// Returns the internal list itself, so later Add and Remove calls show up through it, and
    /// changes made by the caller reach the dictionary.
    /// </summary>
    public List<VALUE> GetListRef()
    {
        return this.mValues;
    }

    /// <summary>
    /// Returns the most recently added value for the key, or default when the key is absent or its
    /// list is empty; after Add(1, a) and Add(1, b), GetValue(1) is b.
    /// </summary>
    public VALUE GetValue(KEY key)
    {
        if (mKeyValues.ContainsKey(key))
        {
            int index = mKeyValues[key].Count;
            if(mKeyValues[key].Count > 0)
            {
                return mKeyValues[key][index - 1];
            }
        }
        return default(VALUE);
    }

    public VALUE Find(int index)
    {
        return mValues[index];
    }

    public void Add(KEY key, VALUE value)
    {
        if(mKeyValues.ContainsKey(key))
        {
            mKeyValues[key].Add(value);
            mValues.Add(value);
        }
        else
        {
            List<VALUE> list = new List<VALUE>();
            list.Add(value);
            mKeyValues.Add(key, list);
            mValues.Add(value);
        }
    }

    /// <summary>
    /// The key's list is emptied but the key itself stays, so ContainsKey remains true and GetValue
    /// returns default afterwards; for each value the flat list loses its first equal entry.
    /// </summary>
    public void Remove(KEY key)
    {
        if(mKeyValues.ContainsKey(key))
        {
            List<VALUE> list = mKeyValues[key];
            for (int i = 0; i < list.Count; i++)
            {
                this.mValues.Remove(list[i]);
            }
            list.Clear();
        }
    }

    public void Remove(KEY key, VALUE value)
    {
        if (mKeyValues.ContainsKey(key))
        {
            List<VALUE> list = mKeyValues[key];
            list.Remove(value);
            this.mValues.Remove(value);
        }
    }

    public bool ContainsKey(KEY key)
    {
        return mKeyValues.ContainsKey(key);
    }

    public bool ContainsValue(VALUE value)
    {
        return mValues.Contains(value);
    }


}
