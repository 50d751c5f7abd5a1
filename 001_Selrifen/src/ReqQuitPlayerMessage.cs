/*
 * Empty-bodied request sent under id 101202: no bytes are written or read, and ToString returns
 * "[]".
 */
using System.Text;
using Selrifen.NetWorker;


/// <summary>
/// 角色断线
/// </summary>
public class ReqQuitPlayerMessage : Message {



    public ReqQuitPlayerMessage() {
    }

	public override bool WriteBuff (ByteBuffer buf)
	{
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		return true;
	}
	
	public override int GetId()
	{
		return 101202;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		// Nothing is appended after "[", so the comma check finds none and the result is "[]".
		StringBuilder buf = new StringBuilder ("[");
		if(buf[buf.Length - 1] == ',')
		{
			buf.Remove(buf.Length - 1, 1);
		}
		buf.Append ("]");
		return buf.ToString ();
	}
}
