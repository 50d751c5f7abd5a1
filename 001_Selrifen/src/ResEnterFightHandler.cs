/*
 * Handles entry into a fight. It hides the battle loading tip, either clears isBattleBreak or
 * calls OnEnterFight, and copies the fight id, fight type and change-card flag into battle state.
 */
using System;
using Selrifen.NetWorker;

/// <summary>
/// 进入战斗
/// </summary>
public class ResEnterFightHandler:Handler{
    public override void Action(){
        ResEnterFightMessage resPkg=(ResEnterFightMessage)message;
        MessageTipControl.Instance.HideLoadingBattle();
		// When isBattleBreak is set, OnEnterFight is skipped and the flag is reset to false, so
		// the next entry calls it.
		if(GameCenter.battleSystem.isBattleBreak){
			GameCenter.battleSystem.isBattleBreak=false;
		} else {
			GameCenter.battleSystem.OnEnterFight();
		}
        GameCenter.battleSystem.State.Logdebug("进入战斗");
        GameCenter.battleSystem.FightId = resPkg.FightId;
        for (int i = 0; i < 2; i++) {
			GameCenter.battleSystem.State.玩家状态[i].换牌结束 = false; 
		}
        GameCenter.battleSystem.fightType = (FightType)resPkg.FightType;
        // A ChangeCard of 0 sets 存在换牌阶段 to true; 1 or any other value sets it to false.
        GameCenter.battleSystem.State.存在换牌阶段 = resPkg.ChangeCard == 0 ? true : false;
        GameCenter.battleSystem.State.Logdebug("进入战斗 ===  ID号 === ", resPkg.FightId);
        GameCenter.battleSystem.State.Logdebug(
			resPkg.GetId(),
			"  ===   ",
			DateTime.Now.Ticks, 
			"  ==  是否换牌  ==  ", 
			GameCenter.battleSystem.State.存在换牌阶段);
    }
}
