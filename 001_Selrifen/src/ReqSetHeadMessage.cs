/*
 * Request that carries one head id as an int. WriteBuff and ReadBuff share the same single-field
 * layout, and the HeadId property reads and writes the field both methods use.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 修改头像.id = 108201.
/// </summary>
public class ReqSetHeadMessage:Message{
	
	private int headId;
	
	public ReqSetHeadMessage(){
	}
	
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.INT
		WriteInt(buf, headId);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.INT
		headId = ReadInt(buf);
		return true;
	}
	
	public int HeadId{
		set{ headId = value;}
		get{ return headId;}
	}
	
	public override int GetId(){
		return 108201;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		// headId is an int and is always appended, so headId 3 yields "[headId:3]".
		sb.Append("headId:" + headId + ",");
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
