using System.Collections.Generic;

/// <summary>
/// Replays live on the server: the list (119102) fills RecordList, one replay (119101) fills
/// BattleVideoInfo and opens the battle screen, which then plays it back through InitBattleVideoInfo.
/// </summary>
public class BattleVideoSystem
{
    public List<FightRecordInfo> RecordList = new List<FightRecordInfo>();
    public RecordingInfo BattleVideoInfo;

    public void Initialization()
    {
    }

    public void UnInitialization()
    {
        RecordList.Clear();
        BattleVideoInfo = null;
    }

    public void Update()
    {
    }

    public void OnFightRecordList(ResFightRecordListMessage msg)
    {
        RecordList = msg.RecordList;
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIBattleVideoList);
    }

    public void OnFightRecord(ResFightRecordMessage msg)
    {
        MessageTipControl.Instance.EndLoading();
        if (msg.Result != 0 || msg.Record == null)
        {
            return;
        }
        GameCenter.battleSystem.UnInitialization();
        BattleVideoInfo = msg.Record;
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIBattleVideo);
    }

    public void InitBattleVideoInfo()
    {
        GameCenter.battleSystem.InitPlayerInfo(BattleVideoInfo.BoxerInfo);
        Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIBattleVideoInitInfo);
    }
}
