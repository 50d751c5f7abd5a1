/*
 * Response that carries a single HeadInfo bean, written by WriteBean and read by ReadBean.
 * ResAddHeadHandler passes the decoded Head to the head system.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 头像信息.id = 108102.
/// </summary>
public class ResAddHeadMessage:Message{
	
	private HeadInfo head;
	
	public ResAddHeadMessage(){
	}
	
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.BEAN
		WriteBean(buf, head);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.BEAN
		head = (HeadInfo)ReadBean(buf, "HeadInfo");
		return true;
	}
	
	public HeadInfo  Head{
		set{ head = value;}
		get{ return head;}
	}
	
	public override int GetId(){
		return 108102;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		// A null head adds nothing and the result is "[]". Otherwise the bean's own ToString is
		// placed between the brackets.
		if (head != null){
			sb.Append("head:" + head.ToString() + ",");
		}
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
