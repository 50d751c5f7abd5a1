/*
 * A request with no payload: WriteBuff and ReadBuff touch no bytes, so the message carries only
 * its id.
 */
using Selrifen.NetWorker;

/* 请求取消匹配pvp */
public class ReqCancelMatchPvpMessage : Message {
	
	public ReqCancelMatchPvpMessage() {
	}
	
	public override bool WriteBuff(ByteBuffer buf) {
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		return true;
	}
	
	public override int GetId() {
		return 120203;
	}
	
	public override string GetQueue() {
		return null;
	}
	
	/// <summary>
	/// With no fields the builder holds only "[", so the comma check does nothing and the result is
	/// [].
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
