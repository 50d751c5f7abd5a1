using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 卡包信息
/// </summary>
public class ResCardPackageInfoMessage : Message {

	public List<CardPackageInfo> Packages { get; set; } = new List<CardPackageInfo>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteShort (buf, (short)Packages.Count);
		for (int i = 0; i < Packages.Count; i++)
		{
			WriteBean (buf, Packages[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		int packagesLength = ReadShort (buf);
		for (int i = 0; i < packagesLength; i++)
		{
			Packages.Add((CardPackageInfo)ReadBean (buf, "CardPackageInfo"));
		}
		return true;
	}

	public override int GetId()
	{
		return 112102;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
