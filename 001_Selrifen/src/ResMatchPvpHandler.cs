/*
 * Sends the match-PvP response to pvpSystem.ResMatchPVP when its FightType is any of the five
 * listed PvP types, and drops any other value.
 */
using Selrifen.NetWorker;

/* 返回匹配pvp消息 */
public class ResMatchPvpHandler : Handler {
	public ResMatchPvpHandler() {
	}
	
	public override void Action() {
		ResMatchPvpMessage resMsg = (ResMatchPvpMessage)this.message;
		switch(((FightType)resMsg.FightType))
		{
			case FightType.PVP金库:
			case FightType.PVP周赛:
			case FightType.PVP积分赛:
			case FightType.PVP娱乐赛:
			case FightType.PVP流星拳赛:
				GameCenter.pvpSystem.ResMatchPVP(resMsg);
				break;
		}
	}
}
