using System.Collections.Generic;

/// <summary>
/// Keeps Player.PlayerData.CampaignLogList in step with the server's campaign progress (ResBattles).
/// </summary>
public class CampaignSystem
{
    public void Initialization()
    {
    }

    public void UnInitialization()
    {
    }

    public void Update()
    {
    }

    // A barrier id is "<battle>_<barrier>"; BarrierType 0 is a small island, as t_pve.Type.
    public void OnResBattles(ResBattlesMessage msg)
    {
        Player.PlayerData.CampaignLogList.Clear();
        foreach (BattleInfo battle in msg.Battles)
        {
            玩家战役记录 记录 = new 玩家战役记录();
            记录.战役编号 = battle.BattleId;
            记录.已进入 = battle.Enter != 0;
            foreach (BarrierInfo barrier in battle.Barriers)
            {
                玩家关卡记录 关卡 = new 玩家关卡记录();
                关卡.编号 = int.Parse(barrier.BarrierId.Split('_')[1]);
                关卡.胜利次数 = barrier.Success;
                关卡.挑战次数 = barrier.ChallengeTimes;
                关卡.是小岛 = barrier.BarrierType == 0;
                记录.增加关卡记录(关卡);
            }
            Player.PlayerData.CampaignLogList.Add(记录);
        }
    }
}
