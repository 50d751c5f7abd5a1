/*
 * Carries a purchase request as three ints: shop type, shelf index and goods id, which are set
 * through the properties before sending. WriteBuff and ReadBuff use the same field order, so what
 * one writes the other reads back.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Selrifen.NetWorker;

public class ReqBuyGoodsMessage : Message {
	// 商店类型
	private int shopType;
	// 商品在货架编号
	private int mallIndex;
	// 商品ID
	private int goodsId;
	
	public ReqBuyGoodsMessage(){
	}

	/// <summary>
	/// The field order here must match ReadBuff. Swapping two writes would make the reader assign
	/// the values to the wrong fields.
	/// </summary>
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt(buf, shopType);
		WriteInt(buf, mallIndex);
		WriteInt(buf, goodsId);
		return true;
	}
	
	public override bool ReadBuff (ByteBuffer buf)
	{
		shopType = ReadInt(buf);
		mallIndex = ReadInt(buf);
		goodsId = ReadInt(buf);
		return true;
	}

	// 商店类型
	public int ShopType { get{return shopType;} set{shopType = value;} }
	// 商品在货架编号
	public int MallIndex { get{return mallIndex;} set{mallIndex = value;} }
	// 商品ID
	public int GoodsId { get{return goodsId;} set{goodsId = value;} }
	public override int GetId ()
	{
		return 113203;
	}

	public override string GetQueue ()
	{
		return null;
	}

	public override string ToString ()
	{
		StringBuilder sb = new StringBuilder("[");
		sb.Append("shopType:"+shopType+",");
		sb.Append("mallIndex:"+mallIndex+",");
		sb.Append("goodsId:"+goodsId+",");
		// Each field leaves a trailing comma, and this drops the last one. For example, shopType
		// 1, mallIndex 2 and goodsId 3 give [shopType:1,mallIndex:2,goodsId:3].
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
