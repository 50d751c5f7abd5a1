using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 购买卡包返回
/// </summary>
public class ResBuyCardPackageMessage : Message {

	public int Result { get; set; }
	public int PackageId { get; set; }
	public int PayTimes { get; set; }
	public List<Reward> Cards { get; set; } = new List<Reward>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, Result);
		WriteInt (buf, PackageId);
		WriteInt (buf, PayTimes);
		WriteShort (buf, (short)Cards.Count);
		for (int i = 0; i < Cards.Count; i++)
		{
			WriteBean (buf, Cards[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		Result = ReadInt (buf);
		PackageId = ReadInt (buf);
		PayTimes = ReadInt (buf);
		int cardsLength = ReadShort (buf);
		for (int i = 0; i < cardsLength; i++)
		{
			Cards.Add((Reward)ReadBean (buf, "Reward"));
		}
		return true;
	}

	public override int GetId()
	{
		return 112101;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
