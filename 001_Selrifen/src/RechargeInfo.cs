/*
 * Carries a goods id and how many times it was bought, written and read as a string followed by an
 * int.
 */
using Selrifen.NetWorker;

/* 充值购买物品信息 */
public class RechargeInfo: Bean {
	private string goodsId; // 商品id
	private int buyedTimes; // 购买次数
	
	public RechargeInfo() {
	}
	
	public override bool WriteBuff(ByteBuffer buf) {
		WriteString(buf, goodsId);
		WriteInt(buf, buyedTimes);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf) {
		goodsId = ReadString(buf);
		buyedTimes = ReadInt(buf);
		return true;
	}
	
		
	/// <summary>
	/// A null goodsId is left out, so a bean with only buyedTimes 2 prints [buyedTimes:2].
	/// </summary>
	public override string ToString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		if (goodsId != null) {
			sb.Append("goodsId:" + goodsId.ToString() + ",");
		}
		sb.Append("buyedTimes:" + buyedTimes + ",");
		if (sb[sb.Length - 1] == ',') {
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
	
	// 商品id
	public string GoodsId {
		set {goodsId = value;}
		get {return goodsId;}
	}
	
	// 购买次数
	public int BuyedTimes {
		set {buyedTimes = value;}
		get {return buyedTimes;}
	}
}
