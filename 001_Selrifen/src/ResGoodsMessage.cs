/*
 * A shop listing reply: shop type and refresh count, then a count-prefixed list of GoodsInfo
 * beans, then the next refresh time. Unlike the other list replies here, an int follows the list.
 * The reader must therefore consume exactly the counted beans before reading nextRefreshTime.
 * ResGoodsHandler gives the filled object to shopSystem.SetShopInfo.
 */
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine;
using Selrifen.NetWorker;

public class ResGoodsMessage : Message {
	//商店类型
	private int shopType;
	//商品刷新次数
	private int refreshTimes;
	//商品信息(goodsID,boughtCards)
	private List<GoodsInfo> goods = new List<GoodsInfo>();
	//下次刷新时间
	private int nextRefreshTime;
	
	public ResGoodsMessage(){
	}

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt(buf, shopType);
		WriteInt(buf, refreshTimes);
		WriteShort(buf,(short)goods.Count);
		for (int i = 0; i < goods.Count; ++i) {
			WriteBean(buf, goods[i]);
		}
		// This is written after the goods, so ReadBuff reaches it only after every bean has been
		// read. Moving this write means moving the matching read too.
		WriteInt(buf,nextRefreshTime);
		return true;
	}
	
	public override bool ReadBuff (ByteBuffer buf)
	{
		shopType = ReadInt(buf);
		refreshTimes = ReadInt(buf);
		// The short count tells the loop how many GoodsInfo beans to read via ReadBean by type
		// name, each appended to the existing list.
		int length_goods = ReadShort(buf);
		for (int i = 0; i < length_goods; ++i) {
			goods.Add((GoodsInfo)ReadBean(buf, typeof(GoodsInfo).Name));
		}
		nextRefreshTime = ReadInt(buf);
		return true;
	}

	//商店类型
	public int ShopType { get{return shopType;} set{shopType = value;} }
	//商品刷新次数
	public int RefreshTimes { get{return refreshTimes;} set{refreshTimes = value;} }
	//商品信息(goodsID,boughtCards)
	public List<GoodsInfo> Goods { get{return goods;} set{goods = value;} }
	//下次刷新时间
	public int NextRefreshTime { get{return nextRefreshTime;} set{nextRefreshTime = value;} }
	public override int GetId ()
	{
		return 113101;
	}

	public override string GetQueue ()
	{
		return null;
	}

	public override string ToString ()
	{
		StringBuilder sb = new StringBuilder("[");
		sb.Append("shopType:"+shopType+",");
		sb.Append("refreshTimes:"+refreshTimes+",");
		sb.Append("goods:{");
		for (int i = 0; i < goods.Count; ++i) {
			sb.Append(goods[i].ToString()).Append(",");
		}
		// Example: with shopType 1, refreshTimes 0, no goods and nextRefreshTime 60, the output is
		// [shopType:1,refreshTimes:0,goods:{},nextRefreshTime:60].
		if (sb[sb.Length-1] == ',') {
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("},");
		sb.Append("nextRefreshTime:"+nextRefreshTime+",");
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
