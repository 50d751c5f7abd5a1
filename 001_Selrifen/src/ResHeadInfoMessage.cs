/*
 * Response that carries the current head id and a list of HeadInfo beans. Both directions use the
 * order int id, short count, then each bean. ResHeadInfoHandler applies the id to the player and
 * each bean to the head system.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 头像信息.id = 108101.
/// </summary>
public class ResHeadInfoMessage:Message{
	
	private int headId;
	
	private List<HeadInfo> heads = new List<HeadInfo>();
	
	public ResHeadInfoMessage(){
	}
	
	/// <summary>
	/// Casting the list size to short means the count is only kept for lists of up to 32767
	/// entries.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.INT
		WriteInt(buf, headId);
		//Write Java Type.LIST
		WriteShort(buf, (short)heads.Count);
		for (int i=0, len=heads.Count; i<len; i++){
			//Write Java Type.BEAN
			WriteBean(buf, heads[i]);
		}
		return true;
	}
	
	/// <summary>
	/// Beans are added to the list already present, and a zero or negative count reads no beans.
	/// </summary>
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.INT
		headId = ReadInt(buf);
		//Read Java Type.LIST
		for (int len = ReadShort(buf);len > 0;len--){
			//Read Java Type.BEAN
			heads.Add((HeadInfo)ReadBean(buf, "HeadInfo"));
		}
		return true;
	}
	
	public int HeadId{
		set{ headId = value;}
		get{ return headId;}
	}
	
	public List<HeadInfo>  Heads{
		set{ heads = value;}
		get{ return heads;}
	}
	
	public override int GetId(){
		return 108101;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		sb.Append("headId:" + headId + ",");
		sb.Append("heads:{");
		// headId 2 with heads A and B gives "[headId:2,heads:{A,B}]".
		for (int i = 0; i< heads.Count; i++){
			sb.Append(heads[i].ToString()).Append(",");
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
