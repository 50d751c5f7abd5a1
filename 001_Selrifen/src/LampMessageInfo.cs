using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 走马灯信息(LampType 为走马灯模板枚举)
/// </summary>
public class LampMessageInfo : Bean {

	public int LampType { get; set; }
	public List<string> Params { get; set; } = new List<string>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, LampType);
		WriteShort (buf, (short)Params.Count);
		for (int i = 0; i < Params.Count; i++)
		{
			WriteString (buf, Params[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		LampType = ReadInt (buf);
		int paramsLength = ReadShort (buf);
		for (int i = 0; i < paramsLength; i++)
		{
			Params.Add(ReadString (buf));
		}
		return true;
	}
}
