/*
 * Win-streak count reply with two ints, winTimes then failTimes, written and read in that order
 * under id 126101.
 */
using System.Text;
using Selrifen.NetWorker;


/// <summary>
/// 每日连胜次数回复
/// </summary>
public class ResJinkuWinTimesMessage : Message {

    private int winTimes;//当前连胜次数	
    private int failTimes;//失败次数


    public ResJinkuWinTimesMessage() {
    }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, winTimes);
		WriteInt (buf, failTimes);
		return true;
	}

	/// <summary>
	/// Reads in the same order WriteBuff writes; swapping the two reads would exchange the counts
	/// without any error, since both are ints.
	/// </summary>
	public override bool ReadBuff (ByteBuffer buf)
	{
		winTimes = ReadInt (buf);
		failTimes = ReadInt (buf);
		return true;
	}
	
	public int WinTimes {
		get{ return winTimes; }
		set{ winTimes = value; }
	}
	
	public int FailTimes {
		get{ return failTimes; }
		set{ failTimes = value; }
	}
	
	public override int GetId()
	{
		return 126101;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder ("[");
		// Both ints always appear, as in "[winTimes:2,failTimes:0]".
		buf.Append("winTimes:" + winTimes + ",");
		buf.Append("failTimes:" + failTimes + ",");
		if(buf[buf.Length - 1] == ',')
		{
			buf.Remove(buf.Length - 1, 1);
		}
		buf.Append ("]");
		return buf.ToString ();
	}
}
