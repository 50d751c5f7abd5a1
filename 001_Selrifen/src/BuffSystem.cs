using System.Collections.Generic;

/// <summary>
/// BUFF系统
/// </summary>
public class BuffSystem
{
    private Map<int, BuffInfo> buffMap = new Map<int, BuffInfo>();

    public Map<int, BuffInfo> BuffMap
    {
        get { return buffMap; }
    }

    public void Initialization()
    {
    }

    public void UnInitialization()
    {
        buffMap.Clear();
    }

    public void Update(float delta)
    {
    }
}
