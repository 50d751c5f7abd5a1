/*
 * Asks for a shop's refresh count, sending only the shop type as one int. The matching reply is
 * handled by ResShopRefreshTimesHandler, which reads a ShopType and a RefreshTimes from it.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Selrifen.NetWorker;

public class ReqShopRefreshTimesMessage : Message {
	// 商店类型
	private int shopType;
	
	public ReqShopRefreshTimesMessage(){
	}

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt(buf, shopType);
		return true;
	}
	
	public override bool ReadBuff (ByteBuffer buf)
	{
		shopType = ReadInt(buf);
		return true;
	}

	// 商店类型
	public int ShopType { get{return shopType;} set{shopType = value;} }
	public override int GetId ()
	{
		return 113201;
	}

	public override string GetQueue ()
	{
		return null;
	}

	public override string ToString ()
	{
		StringBuilder sb = new StringBuilder("[");
		sb.Append("shopType:"+shopType+",");
		// Shop type 2 renders as [shopType:2].
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
