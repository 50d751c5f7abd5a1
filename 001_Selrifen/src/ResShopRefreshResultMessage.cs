/*
 * A refresh reply of three ints in order: shop type, refresh count and result. The first two match
 * the layout of ReqShopRefreshMessage, and ResShopRefreshResultHandler reads all three.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Selrifen.NetWorker;

public class ResShopRefreshResultMessage : Message {
	// 商店类型
	private int shopType;
	// 上次刷新时的刷新次数
	private int refreshTimes;
	// 刷新结果
	private int result;
	
	public ResShopRefreshResultMessage(){
	}

	public override bool WriteBuff (ByteBuffer buf)
	{
		// The order shopType, refreshTimes, result must match ReadBuff below.
		WriteInt(buf, shopType);
		WriteInt(buf, refreshTimes);
		WriteInt(buf, result);
		return true;
	}
	
	public override bool ReadBuff (ByteBuffer buf)
	{
		shopType = ReadInt(buf);
		refreshTimes = ReadInt(buf);
		result = ReadInt(buf);
		return true;
	}

	// 商店类型
	public int ShopType { get{return shopType;} set{shopType = value;} }
	// 上次刷新时的刷新次数
	public int RefreshTimes { get{return refreshTimes;} set{refreshTimes = value;} }
	// 刷新结果
	public int Result { get{return result;} set{result = value;} }
	public override int GetId ()
	{
		return 113103;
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
		sb.Append("result:"+result+",");
		// For example, shopType 1, refreshTimes 3 and result 0 print as
		// [shopType:1,refreshTimes:3,result:0].
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1,1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
