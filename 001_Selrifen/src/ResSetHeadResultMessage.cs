/*
 * Response that carries an int result followed by an int head id. WriteBuff and ReadBuff keep that
 * order, and ResSetHeadResultHandler applies the head only when result is 0.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 修改头像结果.id = 108104.
/// </summary>
public class ResSetHeadResultMessage:Message{
	
	private int result;
	
	private int headId;
	
	public ResSetHeadResultMessage(){
	}
	
	/// <summary>
	/// Swapping the two WriteInt calls here or in ReadBuff would exchange result and headId on the
	/// other side, since both are plain ints.
	/// </summary>
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.INT
		WriteInt(buf, result);
		//Write Java Type.INT
		WriteInt(buf, headId);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.INT
		result = ReadInt(buf);
		//Read Java Type.INT
		headId = ReadInt(buf);
		return true;
	}
	
	public int Result{
		set{ result = value;}
		get{ return result;}
	}
	
	public int HeadId{
		set{ headId = value;}
		get{ return headId;}
	}
	
	public override int GetId(){
		return 108104;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		// Both ints are always shown, so result 0 with headId 6 gives "[result:0,headId:6]".
		sb.Append("result:" + result + ",");
		sb.Append("headId:" + headId + ",");
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
