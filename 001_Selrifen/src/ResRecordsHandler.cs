/*
 * Handles the records response by casting the stored message to ResRecordsMessage.
 */
using Selrifen.NetWorker;

/* 返回查看某一类战斗记录 */
public class ResRecordsHandler : Handler {
	public ResRecordsHandler() {
	}
	
	public override void Action() {
		ResRecordsMessage resMsg = (ResRecordsMessage)this.message;
	}
}
