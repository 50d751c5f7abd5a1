/*
 * Routes the enter-PvP response to a game system chosen by its FightType. PVP金库, PVP流星拳赛 and PVP周赛
 * each go to their own system, PVP积分赛 and PVP娱乐赛 share pvpSystem, and any other value is ignored.
 */
using Selrifen.NetWorker;

/* 返回进入pvp信息包 */
public class ResEnterPvpHandler : Handler {
	public ResEnterPvpHandler() {
	}
	
	public override void Action() {
		ResEnterPvpMessage resMsg = (ResEnterPvpMessage)this.message;
		switch(((FightType)resMsg.FightType))
		{
			case FightType.PVP金库:
				GameCenter.treasurePVPSystem.onResEnterPvpHandler(resMsg);
				break;
			case  FightType.PVP流星拳赛:
				GameCenter.magicBoxSystem.onResEnterPvpHandler(resMsg);
				break;
			case FightType.PVP积分赛:
			case FightType.PVP娱乐赛:
				GameCenter.pvpSystem.ResEnterPVP(resMsg);
				break;
			case FightType.PVP周赛:
				GameCenter.weekPVPSystem.onResEnterPvpHandler(resMsg);
				break;
		}
	}
}
