/*
 * Account-replacement notice carrying one string, the login IP, under id 101104; the handler
 * compares it with the local IP.
 */
using System.Text;
using Selrifen.NetWorker;


/// <summary>
/// 顶号处理
/// </summary>
public class ResSubstituteMessage : Message {
    private string ip;//登录IP

    public ResSubstituteMessage() {
    }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteString (buf, ip);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		ip = ReadString (buf);
		return true;
	}
	
	public string Ip {
		get{ return ip; }
		set{ ip = value; }
	}
	
	public override int GetId()
	{
		return 101104;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder ("[");
		// A null ip is omitted, giving "[]"; otherwise the value appears as "[ip:" followed by the
		// string and "]".
		if(ip != null)
		{
			buf.Append("ip:" + ip.ToString () + ",");
		}
		if(buf[buf.Length - 1] == ',')
		{
			buf.Remove(buf.Length - 1, 1);
		}
		buf.Append ("]");
		return buf.ToString ();
	}
}
