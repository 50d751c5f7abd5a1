using System.Collections.Generic;

/// <summary>
/// 头像系统
/// </summary>
public class HeadSystem
{
    private List<HeadData> allHeadData = new List<HeadData>();

    public List<HeadData> AllHeadData
    {
        get { return allHeadData; }
    }

    public void Initialize()
    {
    }

    /// <summary>
    /// 根据头像表生成头像数据
    /// </summary>
    public void InitHeadList()
    {
        allHeadData.Clear();
        for (int i = 0; i < SrcFactory.t_headContainer.GetList.Count; i++)
        {
            HeadData data = new HeadData();
            data.headCfg = SrcFactory.t_headContainer.GetList[i];
            int cardId;
            if (int.TryParse(data.headCfg.CardId, out cardId) && GameDatas.Cards_Dic.ContainsKey(cardId))
            {
                dCard card = GameDatas.Cards_Dic[cardId];
                data.race = (int)card.种族;
                data.rarity = (int)card.稀有度;
                data.cost = card.Cost;
            }
            allHeadData.Add(data);
        }
        allHeadData.Sort(new HeadSortFunc());
    }

    public void GetHeadByType(HeadType type, ref List<HeadData> list)
    {
        for (int i = 0; i < allHeadData.Count; i++)
        {
            if (type == HeadType.AllIcon || allHeadData[i].headCfg.Type == (int)type)
            {
                list.Add(allHeadData[i]);
            }
        }
    }

    /// <summary>
    /// 激活头像
    /// </summary>
    public void SetActivationHead(HeadInfo head)
    {
        HeadData data = allHeadData.Find(s => s.headCfg.Id == head.HeadId);
        if (data != null)
        {
            data.isHave = true;
            data.isPermanent = head.Limit == 0;
            data.dateTime = head.Limit;
        }
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIActivation, head);
    }

    /// <summary>
    /// 头像过期
    /// </summary>
    public void SetUndoActivationHead(int headId)
    {
        HeadData data = allHeadData.Find(s => s.headCfg.Id == headId);
        if (data != null)
        {
            data.isHave = false;
            data.isPermanent = false;
            data.dateTime = 0;
        }
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIUndoActivation, headId);
    }

    public void Update()
    {
    }
}
