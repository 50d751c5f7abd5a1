/*
 * Copies a ResPlayerBaseInfoMessage into Player state and writes per-account values to
 * PlayerPrefs. It then either broadcasts the cartoon event for a freshly created player or
 * switches the game to the World state. In both cases it finally requests yule win times.
 */
using System;
using Selrifen.NetWorker;

public class ResPlayerBaseInfoHandler:Handler {
    public ResPlayerBaseInfoHandler():base(){
    }
	
	public override void Action() {
		ResPlayerBaseInfoMessage msg = (ResPlayerBaseInfoMessage)message;
		// msg.ShowInfo is dereferenced first here, so a null ShowInfo throws before any player
		// state is written.
		Player.名称 = msg.ShowInfo.Name;
		//更新玩家数据
		if (Player.玩家数据 == null) {
			Player.玩家数据 = new 玩家存档数据();
		}
		Player.PlayerData.PlayerId = msg.PlayerId;
		Player.PlayerData.Head = msg.ShowInfo.Head;
        Player.PlayerData.Country = msg.ShowInfo.Country;
        Player.玩家数据.等级 = msg.ShowInfo.Level;
		Player.PlayerData.Gold = msg.Gold;
		Player.PlayerData.Diamonds = msg.Diamond;
        Player.PlayerData.Dust = msg.Dust;
        // Vitality and PVE_TotalNum are set to fixed values rather than taken from the message.
        Player.PlayerData.Vitality = 100;
        Player.PlayerData.PVE_TotalNum = 10;

        // Keys are prefixed with ClientSetting.Account, so each account keeps its own values. The
        // Save call below flushes both writes together.
        UnityEngine.PlayerPrefs.SetInt(ClientSetting.Account+"WarIndex",1);
        StatisticsSelriFen.LoginEventOnClick();

		// The in-memory step and the stored step are set to 1 together on every base-info reply.
		GameMain.iNewPlayerStep = 1;
		UnityEngine.PlayerPrefs.SetInt(ClientSetting.Account+"NewPlayerStep",GameMain.iNewPlayerStep);
		UnityEngine.PlayerPrefs.Save();

        // The branch depends on the current game state: only during CreatePlayerState is the
        // cartoon event broadcast and role creation logged.
        if (Singleton<GameCaseManager>.Instance.CurrentProcess is CreatePlayerState)
        {
            Singleton<EventManager>.Instance.Broadcast(UIEventDefine.UIStartCartoon);
                    StatisticsSelriFen.LogMark(GameInfoCollect.CreateRoleSuccess, string.Empty);
        }
        else
		{
            Singleton<GameCaseManager>.Instance.ChangeGameState(GameStateId.World);
		}
        GameCenter.pvpSystem.RequestYuLeWinTimes();
	}
}
