/*
 * Request that carries a single command string. WriteBuff and ReadBuff handle only that string, so
 * the whole layout on both sides is this one value.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Selrifen.NetWorker;
/// <summary>
/// 发送gm指令.id = 302201.
/// </summary>
public class ReqGmCommandMessage:Message{
	
	private string gmCommand;
	
	public ReqGmCommandMessage(){
	}
	
	public override bool WriteBuff(ByteBuffer buf){
		//Write Java Type.STRING
		WriteString(buf, gmCommand);
		return true;
	}
	
	public override bool ReadBuff(ByteBuffer buf){
		//Read Java Type.STRING
		gmCommand = ReadString(buf);
		return true;
	}
	
	public string GmCommand{
		set{ gmCommand = value;}
		get{ return gmCommand;}
	}
	
	public override int GetId(){
		return 302201;
	}
	
	public override string GetQueue(){
		return null;
	}

	public override string ToString(){
		StringBuilder sb = new StringBuilder("[");
		// A null command is left out, giving "[]". A command "add 5" gives "[gmCommand:add 5]"
		// once the trailing comma is trimmed.
		if (gmCommand != null){
			sb.Append("gmCommand:" + gmCommand + ",");
		}
		if (sb[sb.Length - 1] == ','){
			sb.Remove(sb.Length - 1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}

}
