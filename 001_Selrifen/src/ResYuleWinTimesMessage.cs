using Selrifen.NetWorker;

/// <summary>
/// 娱乐赛连胜次数
/// </summary>
public class ResYuleWinTimesMessage : Message {

	public int WinTimes { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, WinTimes);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		WinTimes = ReadInt (buf);
		return true;
	}

	public override int GetId()
	{
		return 125101;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
