using System.Collections.Generic;
using Selrifen.NetWorker;

/// <summary>
/// 套牌信息
/// </summary>
public class CardGroupInfo : Bean {

	public long GroupId { get; set; }
	public string Name { get; set; }
	public List<int> Cards { get; set; } = new List<int>();

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteId (buf, GroupId);
		WriteString (buf, Name);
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
		Name = ReadString (buf);
		int cardsLength = ReadShort (buf);
		for (int i = 0; i < cardsLength; i++)
		{
			Cards.Add(ReadInt (buf));
		}
		return true;
	}
}
