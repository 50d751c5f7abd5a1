/*
 * Disconnect notice carrying one int, reason, written and read as a single int under id 101102.
 */
using System.Text;
using Selrifen.NetWorker;


/// <summary>
/// 角色断线
/// </summary>
public class ResQuitPlayerMessage : Message {

    private int reason;

    public ResQuitPlayerMessage() {
    }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, reason);
		return true;
	}

	/// <summary>
	/// Reads the one int that WriteBuff writes; no other bytes are consumed.
	/// </summary>
	public override bool ReadBuff (ByteBuffer buf)
	{
		reason = ReadInt (buf);
		return true;
	}
	
	public int Reason {
		get{ return reason; }
		set{ reason = value; }
	}
	
	public override int GetId()
	{
		return 101102;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder ("[");
		// reason is always printed, so 4 gives "[reason:4]" after the trailing comma is trimmed.
		buf.Append("reason:" + reason + ",");
		if(buf[buf.Length - 1] == ',')
		{
			buf.Remove(buf.Length - 1, 1);
		}
		buf.Append ("]");
		return buf.ToString ();
	}
}
