/*
 * Plain login request with an account name and password instead of a token. WriteBuff and ReadBuff
 * handle five fields in the same order (string, int, string, string, int), and ToString masks the
 * password.
 */
using System.Text;
using Selrifen.NetWorker;


/// <summary>
/// 玩家登陆
/// </summary>
public class ReqLoginUserMessage : Message {

    private string platformName;
    private int serverId;
    private string name;
    private string password;
    private int reconnect;//是否重连

    public ReqLoginUserMessage() {
    }

	/// <summary>
	/// The field order here defines the bytes sent; ReadBuff must list the same fields in the same
	/// order.
	/// </summary>
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteString (buf, platformName);
		WriteInt (buf, serverId);
		WriteString (buf, name);
		WriteString (buf, password);
		WriteInt (buf, reconnect);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		platformName = ReadString (buf);
		serverId = ReadInt (buf);
		name = ReadString (buf);
		password = ReadString (buf);
		reconnect = ReadInt (buf);
		return true;
	}
	
	public string PlatformName {
		get{ return platformName; }
		set{ platformName = value; }
	}
	
	public int ServerId {
		get{ return serverId; }
		set{ serverId = value; }
	}
	
	public string Name {
		get{ return name; }
		set{ name = value; }
	}
	
	public string Password {
		get{ return password; }
		set{ password = value; }
	}
	
	public int Reconnect {
		get{ return reconnect; }
		set{ reconnect = value; }
	}
	
	public override int GetId()
	{
		return 101201;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder ("[");
		if(platformName != null)
		{
			buf.Append("platformName:" + platformName.ToString () + ",");
		}
		buf.Append("serverId:" + serverId + ",");
		if(name != null)
		{
			buf.Append("name:" + name.ToString () + ",");
		}
		if(password != null)
		{
			// A non-null password shows only as ***, so log output never contains it; a null one
			// is left out entirely.
			buf.Append("password:***,");
		}
		buf.Append("reconnect:" + reconnect + ",");
		// Because reconnect is always appended last, this removes its trailing comma, so
		// "...reconnect:1," becomes "...reconnect:1]".
		if(buf[buf.Length - 1] == ',')
		{
			buf.Remove(buf.Length - 1, 1);
		}
		buf.Append ("]");
		return buf.ToString ();
	}
}
