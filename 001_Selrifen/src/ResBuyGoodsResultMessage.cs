/*
 * A purchase reply made of shop type, shelf index and result code as ints, then a list of Reward
 * beans preceded by a 16-bit count. ReadBuff fills the list from the buffer, and
 * ResBuyGoodsResultHandler passes the whole object to the shop system.
 */
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine;
using Selrifen.NetWorker;

public class ResBuyGoodsResultMessage : Message {
	// 商店类型
	private int shopType;
	// 商品在货架编号
	private int mallIndex;
	// 购买返回,  0成功,  1铜钱不足,  2远征令牌不足,   3通宝不足,  4背包空间不足
	private int result;
	// 商品信息
	private List<Reward> goods = new List<Reward>();
	
	public ResBuyGoodsResultMessage(){
	}

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt(buf, shopType);
		WriteInt(buf, mallIndex);
		WriteInt(buf, result);
		// The count goes out as a short before the beans, so ReadBuff knows how many Reward
		// entries to read. The list must stay within short range, at most 32767 entries, for the
		// prefix to read back correctly.
		WriteShort(buf,(short)goods.Count);
		for (int i = 0; i < goods.Count; ++i) {
			WriteBean(buf, goods[i]);
		}
		return true;
	}
	
	public override bool ReadBuff (ByteBuffer buf)
	{
		shopType = ReadInt(buf);
		mallIndex = ReadInt(buf);
		result = ReadInt(buf);
		// Entries are appended to the list created at construction, and a count of zero leaves it
		// empty.
		int length_goods = ReadShort(buf);
		for (int i = 0; i < length_goods; ++i) {
			goods.Add((Reward)ReadBean(buf, typeof(Reward).Name));
		}
		return true;
	}

	// 商店类型
	public int ShopType { get{return shopType;} set{shopType = value;} }
	// 商品在货架编号
	public int MallIndex { get{return mallIndex;} set{mallIndex = value;} }
	// 购买返回,  0成功,  1铜钱不足,  2远征令牌不足,   3通宝不足,  4背包空间不足
	public int Result { get{return result;} set{result = value;} }
	// 商品信息
	public List<Reward> Goods { get{return goods;} set{goods = value;} }
	public override int GetId ()
	{
		return 113104;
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
		sb.Append("result:"+result+",");
		sb.Append("goods:{");
		for (int i = 0; i < goods.Count; ++i) {
			sb.Append(goods[i].ToString()).Append(",");
		}
		// Strips the comma after the last reward. With no goods the last character is '{', nothing
		// is removed, and the output contains goods:{}.
		if (sb[sb.Length-1] == ',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("},");
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
