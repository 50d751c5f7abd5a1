/*
 * Hands a ResReconnectFightMessage straight to battleSystem.OnReconnectFight, with no logging.
 */
using System;
using Selrifen.NetWorker;

/// <summary>
/// 重连进入战斗
/// </summary>
public class ResReconnectFightHandler:Handler{
    public override void Action(){
        ResReconnectFightMessage resPkg=(ResReconnectFightMessage)message;
		GameCenter.battleSystem.OnReconnectFight(resPkg);
    }
}
