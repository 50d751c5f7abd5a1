/*
 * Server message with two ints, shopType then refreshTimes, written and read in that order. It
 * also has a fixed id from GetId and a bracketed ToString.
 */
using System;
using Selrifen.NetWorker;

public class ResShopRefreshTimesMessage : Selrifen.NetWorker.Message
{
	private int shopType;
	private int refreshTimes;
	public ResShopRefreshTimesMessage ()
	{
	}
	/// <summary>
	/// Swapping these two writes without also swapping the reads would exchange the values on
	/// decode.
	/// </summary>
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf,shopType);
		WriteInt (buf,refreshTimes);
		return true;
	}
	public override bool ReadBuff (ByteBuffer buf)
	{
		shopType = ReadInt (buf);
		refreshTimes = ReadInt (buf);
		return true;
	}
	public int ShopType {
		set { shopType = value;}
		get {return shopType;}
	} 
	public int RefreshTimes {
		set { refreshTimes = value;}
		get {return refreshTimes;}
	} 
	public override int GetId ()
	{
		return 113102;
	}
	public override String GetQueue ()
	{
		return null;
	}
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("shopType:" + shopType + ",");
		sb.Append("refreshTimes:" + refreshTimes + ",");
		// shopType 2 and refreshTimes 1 print as [shopType:2,refreshTimes:1].
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
