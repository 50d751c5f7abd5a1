using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 请求保存套牌
/// </summary>
public class ReqSetCardGroupMessage : Message {

	public long GroupId { get; set; }
	public List<int> Cards { get; set; } = new List<int>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteId (buf, GroupId);
		WriteShort (buf, (short)Cards.Count);
		for (int i = 0; i < Cards.Count; i++)
		{
			WriteInt (buf, Cards[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		GroupId = ReadId (buf);
		int cardsLength = ReadShort (buf);
		for (int i = 0; i < cardsLength; i++)
		{
			Cards.Add(ReadInt (buf));
		}
		return true;
	}

	public override int GetId()
	{
		return 103203;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
