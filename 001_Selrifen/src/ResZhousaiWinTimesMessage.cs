using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 周赛连胜次数
/// </summary>
public class ResZhousaiWinTimesMessage : Message {

	public int WinTimes { get; set; }
	public int FailTimes { get; set; }
	public List<int> Forbidden { get; set; } = new List<int>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, WinTimes);
		WriteInt (buf, FailTimes);
		WriteShort (buf, (short)Forbidden.Count);
		for (int i = 0; i < Forbidden.Count; i++)
		{
			WriteInt (buf, Forbidden[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		WinTimes = ReadInt (buf);
		FailTimes = ReadInt (buf);
		int forbiddenLength = ReadShort (buf);
		for (int i = 0; i < forbiddenLength; i++)
		{
			Forbidden.Add(ReadInt (buf));
		}
		return true;
	}

	public override int GetId()
	{
		return 127101;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
