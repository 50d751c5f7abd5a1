using System;
using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// Config table: ReadBuff reads the varint row count, then the rows (layout in BeanExcel), indexed by key.
/// </summary>
public class T_Container<TKey, TBean> where TBean : BeanExcel, new()
{
    private List<TBean> list = new List<TBean>();
    private Dictionary<TKey, TBean> map = new Dictionary<TKey, TBean>();
    private Func<TBean, TKey> key;

    public T_Container(Func<TBean, TKey> key)
    {
        this.key = key;
    }

    public void ReadBuff(ByteBuffer buf)
    {
        list.Clear();
        map.Clear();
        int count = ProtobufUtil.ReadRawVarint32(buf);
        for (int i = 0; i < count; i++)
        {
            TBean bean = new TBean();
            bean.ReadBuff(buf);
            list.Add(bean);
            map[key(bean)] = bean;
        }
    }

    public TBean GetBean(TKey id)
    {
        TBean bean;
        map.TryGetValue(id, out bean);
        return bean;
    }

    public List<TBean> GetList
    {
        get { return list; }
    }
}
