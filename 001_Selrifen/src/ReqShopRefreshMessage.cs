/*
 * Asks to refresh one shop by sending the shop type and then the refresh count, as two ints in
 * that order. ResShopRefreshResultMessage starts with the same two fields and adds a result after
 * them.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Selrifen.NetWorker;

public class ReqShopRefreshMessage : Message {
	//商店类型
	private int shopType;
	//上次刷新时的刷新次数
	private int refreshTimes;
	
	public ReqShopRefreshMessage(){
	}

	/// <summary>
	/// shopType goes before refreshTimes, and ReadBuff reads them back in the same order.
	/// </summary>
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt(buf, shopType);
		WriteInt(buf, refreshTimes);
		return true;
	}
	
	public override bool ReadBuff (ByteBuffer buf)
	{
		shopType = ReadInt(buf);
		refreshTimes = ReadInt(buf);
		return true;
	}

	//商店类型
	public int ShopType { get{return shopType;} set{shopType = value;} }
	//上次刷新时的刷新次数
	public int RefreshTimes { get{return refreshTimes;} set{refreshTimes = value;} }
	public override int GetId ()
	{
		return 113202;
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
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
