/*
 * Response that carries every gift as a list of GiftInfo beans, encoded as a short count followed
 * by each bean. ResGiftsHandler walks the decoded list.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 所有礼包数据.id = 114101.
/// </summary>
public class ResGiftsMessage:Message{
	
	private List<GiftInfo> gifts = new List<GiftInfo>();
	
	public ResGiftsMessage(){
	}
	
	/// <summary>
	/// The count is narrowed to short, so a list longer than 32767 does not keep its length in the
	/// count.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.LIST
		WriteShort(buf, (short)gifts.Count);
		for (int i=0, len=gifts.Count; i<len; i++){
			//Write Java Type.BEAN
			WriteBean(buf, gifts[i]);
		}
		return true;
	}
	
	/// <summary>
	/// Decoded beans go onto the current list, and a non-positive count leaves it unchanged.
	/// </summary>
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.LIST
		for (int len = ReadShort(buf);len > 0;len--){
			//Read Java Type.BEAN
			gifts.Add((GiftInfo)ReadBean(buf, "GiftInfo"));
		}
		return true;
	}
	
	public List<GiftInfo>  Gifts{
		set{ gifts = value;}
		get{ return gifts;}
	}
	
	public override int GetId(){
		return 114101;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		sb.Append("gifts:{");
		// An empty list renders as "[gifts:{}]", because the character before the brace is '{' and
		// nothing is trimmed.
		for (int i = 0; i< gifts.Count; i++){
			sb.Append(gifts[i].ToString()).Append(",");
		}
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("},");
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
