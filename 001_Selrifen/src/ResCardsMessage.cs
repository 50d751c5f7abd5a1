using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 玩家卡牌与套牌
/// </summary>
public class ResCardsMessage : Message {

	public List<int> Cards { get; set; } = new List<int>();
	public List<int> NewCards { get; set; } = new List<int>();
	public List<CardGroupInfo> Groups { get; set; } = new List<CardGroupInfo>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteShort (buf, (short)Cards.Count);
		for (int i = 0; i < Cards.Count; i++)
		{
			WriteInt (buf, Cards[i]);
		}
		WriteShort (buf, (short)NewCards.Count);
		for (int i = 0; i < NewCards.Count; i++)
		{
			WriteInt (buf, NewCards[i]);
		}
		WriteShort (buf, (short)Groups.Count);
		for (int i = 0; i < Groups.Count; i++)
		{
			WriteBean (buf, Groups[i]);
		}
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		int cardsLength = ReadShort (buf);
		for (int i = 0; i < cardsLength; i++)
		{
			Cards.Add(ReadInt (buf));
		}
		int newCardsLength = ReadShort (buf);
		for (int i = 0; i < newCardsLength; i++)
		{
			NewCards.Add(ReadInt (buf));
		}
		int groupsLength = ReadShort (buf);
		for (int i = 0; i < groupsLength; i++)
		{
			Groups.Add((CardGroupInfo)ReadBean (buf, "CardGroupInfo"));
		}
		return true;
	}

	public override int GetId()
	{
		return 103106;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
