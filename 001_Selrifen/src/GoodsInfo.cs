using Selrifen.NetWorker;

/// <summary>
/// 商店商品信息
/// </summary>
public class GoodsInfo : Bean {

	public int GoodsId { get; set; }
	public int Buy { get; set; }
	public int BuyedTimes { get; set; }
	public int Discount { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, GoodsId);
		WriteInt (buf, Buy);
		WriteInt (buf, BuyedTimes);
		WriteInt (buf, Discount);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		GoodsId = ReadInt (buf);
		Buy = ReadInt (buf);
		BuyedTimes = ReadInt (buf);
		Discount = ReadInt (buf);
		return true;
	}
}
