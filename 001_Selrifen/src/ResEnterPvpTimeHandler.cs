/*
 * Handles the enter-PvP time response by casting the stored message to ResEnterPvpTimeMessage.
 */
using Selrifen.NetWorker;

/* 返回进入PVP时间 */
public class ResEnterPvpTimeHandler : Handler {
	public ResEnterPvpTimeHandler() {
	}
	
	public override void Action() {
		ResEnterPvpTimeMessage resMsg = (ResEnterPvpTimeMessage)this.message;
	}
}
