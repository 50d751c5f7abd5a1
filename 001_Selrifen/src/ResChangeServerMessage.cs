/*
 * Server-switch reply holding one int, serverId, written and read as a single int under id 101103.
 */
using System.Text;
using Selrifen.NetWorker;


/// <summary>
/// 用户切换服务器返回
/// </summary>
public class ResChangeServerMessage : Message {

    private int serverId;

    public ResChangeServerMessage() {
    }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, serverId);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		serverId = ReadInt (buf);
		return true;
	}
	
	public int ServerId {
		get{ return serverId; }
		set{ serverId = value; }
	}
	
	public override int GetId()
	{
		return 101103;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder ("[");
		// serverId is always printed, so a value of 7 yields "[serverId:7]" once the trailing
		// comma is removed.
		buf.Append("serverId:" + serverId + ",");
		if(buf[buf.Length - 1] == ',')
		{
			buf.Remove(buf.Length - 1, 1);
		}
		buf.Append ("]");
		return buf.ToString ();
	}
}
