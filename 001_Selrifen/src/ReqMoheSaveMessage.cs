using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 保存魔盒套牌
/// </summary>
public class ReqMoheSaveMessage : Message {

	public List<int> AddCards { get; set; } = new List<int>();
	public List<int> RemoveCards { get; set; } = new List<int>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteShort (buf, (short)AddCards.Count);
		for (int i = 0; i < AddCards.Count; i++)
		{
			WriteInt (buf, AddCards[i]);
		}
		WriteShort (buf, (short)RemoveCards.Count);
		for (int i = 0; i < RemoveCards.Count; i++)
		{
			WriteInt (buf, RemoveCards[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		int addCardsLength = ReadShort (buf);
		for (int i = 0; i < addCardsLength; i++)
		{
			AddCards.Add(ReadInt (buf));
		}
		int removeCardsLength = ReadShort (buf);
		for (int i = 0; i < removeCardsLength; i++)
		{
			RemoveCards.Add(ReadInt (buf));
		}
		return true;
	}

	public override int GetId()
	{
		return 128203;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
