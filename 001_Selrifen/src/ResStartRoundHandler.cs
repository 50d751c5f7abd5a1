/*
 * Starts a round by replacing battleSystem.randomFactory with one seeded from the server's seed,
 * then calling State.OnStartRound and logging.
 */
using System;
using Selrifen.NetWorker;

/// <summary>
/// 开始回合
/// </summary>
public class ResStartRoundHandler:Handler{
    public override void Action(){
        ResStartRoundMessage resPkg=(ResStartRoundMessage)message;
        GameCenter.battleSystem.State.Logdebug("【收到开始回合阶段随机种子并应用】  ==========  ", resPkg.Seed);
        // Set before OnStartRound runs, so that call sees the new factory.
        GameCenter.battleSystem.randomFactory = new RandomFactory(resPkg.Seed);
        GameCenter.battleSystem.State.OnStartRound();
        GameCenter.battleSystem.State.Logdebug(
			resPkg.GetId(),
			"开始回合阶段  ===   ",
			DateTime.Now.Ticks);
    }
}
