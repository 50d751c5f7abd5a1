/*
 * Broadcast notice wrapping a single LampMessageInfo bean, written with WriteBean and read back
 * with ReadBean under that type name.
 */
using System.Text;
using Selrifen.NetWorker;


/// <summary>
/// 返回全服广播
/// </summary>
public class ResLampMessage : Message {

    private LampMessageInfo lamp;//广播信息

    public ResLampMessage() {
    }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteBean (buf, lamp);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		// The result is cast to LampMessageInfo, so the name passed in must produce that type or
		// the cast throws.
		lamp = (LampMessageInfo)ReadBean (buf, "LampMessageInfo");
		return true;
	}
	
	public LampMessageInfo Lamp {
		get{ return lamp; }
		set{ lamp = value; }
	}
	
	public override int GetId()
	{
		return 122101;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder ("[");
		if(lamp != null)
		{
			buf.Append("lamp:" + lamp.ToString () + ",");
		}
		if(buf[buf.Length - 1] == ',')
		{
			buf.Remove(buf.Length - 1, 1);
		}
		buf.Append ("]");
		return buf.ToString ();
	}
}
