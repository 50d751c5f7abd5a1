/*
 * Request carrying a single name string under id 101203; WriteBuff and ReadBuff move only that one
 * field.
 */
using System.Text;
using Selrifen.NetWorker;


/// <summary>
/// 角色创建(老版本废弃id，屏蔽的话服务器会收不到消息报错)
/// </summary>
public class ReqSetPlayerNameMessage : Message {

    private string name;

    public ReqSetPlayerNameMessage() {
    }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteString (buf, name);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		name = ReadString (buf);
		return true;
	}
	
	public string Name {
		get{ return name; }
		set{ name = value; }
	}
	
	public override int GetId()
	{
		return 101203;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder ("[");
		// A null name is left out, giving "[]"; a set name such as "Ann" gives "[name:Ann]" after
		// the comma trim.
		if(name != null)
		{
			buf.Append("name:" + name.ToString () + ",");
		}
		if(buf[buf.Length - 1] == ',')
		{
			buf.Remove(buf.Length - 1, 1);
		}
		buf.Append ("]");
		return buf.ToString ();
	}
}
