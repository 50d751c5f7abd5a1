/*
 * Login-success reply carrying serverId, account, name, playerId and reconnect, in that order.
 * playerId goes through WriteId and ReadId rather than the long helpers, and the handler reads
 * Account, Name and Reconnect from it.
 */
using System.Text;
using Selrifen.NetWorker;


/// <summary>
/// 返回玩家登陆成功
/// </summary>
public class ResLoginUserSuccessMessage : Message {

    private int serverId;
    private string account;//账号
    private string name;//角色名
    private long playerId;
    private int reconnect;//是否断线重连

    public ResLoginUserSuccessMessage() {
    }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, serverId);
		WriteString (buf, account);
		WriteString (buf, name);
		// playerId is encoded with WriteId, so ReadBuff must use ReadId at the same position.
		WriteId (buf, playerId);
		WriteInt (buf, reconnect);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		serverId = ReadInt (buf);
		account = ReadString (buf);
		name = ReadString (buf);
		playerId = ReadId (buf);
		// reconnect is read last; the handler treats 1 as a reconnect.
		reconnect = ReadInt (buf);
		return true;
	}
	
	public int ServerId {
		get{ return serverId; }
		set{ serverId = value; }
	}
	
	public string Account {
		get{ return account; }
		set{ account = value; }
	}
	
	public string Name {
		get{ return name; }
		set{ name = value; }
	}
	
	public long PlayerId {
		get{ return playerId; }
		set{ playerId = value; }
	}
	
	public int Reconnect {
		get{ return reconnect; }
		set{ reconnect = value; }
	}
	
	public override int GetId()
	{
		return 101101;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder ("[");
		buf.Append("serverId:" + serverId + ",");
		// Null strings are omitted; with serverId 1, account "a", name null, playerId 9 and
		// reconnect 0 the output is "[serverId:1,account:a,playerId:9,reconnect:0]".
		if(account != null)
		{
			buf.Append("account:" + account.ToString () + ",");
		}
		if(name != null)
		{
			buf.Append("name:" + name.ToString () + ",");
		}
		buf.Append("playerId:" + playerId + ",");
		buf.Append("reconnect:" + reconnect + ",");
		if(buf[buf.Length - 1] == ',')
		{
			buf.Remove(buf.Length - 1, 1);
		}
		buf.Append ("]");
		return buf.ToString ();
	}
}
