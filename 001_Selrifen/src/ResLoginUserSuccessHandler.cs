/*
 * Action stores the account and records a statistics mark. It then resets the reconnect status
 * when Reconnect is 1, or, when the character name is empty, switches to the Create game state.
 */
using Selrifen.NetWorker;
using UnityEngine;


/// <summary>
/// 返回玩家登陆成功
/// </summary>
public class ResLoginUserSuccessHandler : Handler {


	public override void Action()
	{
	    ResLoginUserSuccessMessage realmsg = (ResLoginUserSuccessMessage)message;

        Player.PlayerData.PlayerAccount = realmsg.Account;
        StatisticsSelriFen.LogMark(GameInfoCollect.EnterValidation, string.Empty);
        if (realmsg.Reconnect == 1)
        {
            GameCenter.reconnectSystem.ResetStatus();
        }
        else if (realmsg.Name == string.Empty)
        {
            Singleton<GameCaseManager>.Instance.ChangeGameState(GameStateId.Create);
            StatisticsSelriFen.LogMark(GameInfoCollect.EnterCreateRoleFace, string.Empty);
        }
    }
}
