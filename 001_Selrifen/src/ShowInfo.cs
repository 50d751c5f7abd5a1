/*
 * Bean with a name string and five int fields, serialized by both WriteBuff and ReadBuff in the
 * order name, country, level, head, duanGrade, online. It is nested in PlayerShowInfo and
 * ResPlayerBaseInfoMessage. ResPlayerBaseInfoHandler copies Name, Head, Country and Level from it
 * into Player state.
 */
using System.Collections.Generic;
using Selrifen.NetWorker;
/*
玩家通用信息
*/
public class ShowInfo:Bean {
	
	private string name ;
	private int country ;
	private int level ;
	private int head ;
	private int duanGrade ;
	private int online ;
	public ShowInfo():base(){
	}
	
	/// 序列化；数据 -> 流
	public override bool WriteBuff( ByteBuffer buf ) {
		// The string comes first, so ReadBuff must consume it before the ints. Reordering any
		// write without the matching read shifts every later field.
		WriteString( buf,name);
		WriteInt( buf,country);
		WriteInt( buf,level);
		WriteInt( buf,head);
		WriteInt( buf,duanGrade);
		WriteInt( buf,online);
		return true;
	}
	
	/// 反序列化；流 -> 数据
	public override bool ReadBuff( ByteBuffer buf ) {
		name = ReadString( buf);
		country = ReadInt( buf);
		level = ReadInt( buf);
		head = ReadInt( buf);
		duanGrade = ReadInt( buf);
		online = ReadInt( buf);
		return true;
	}

	public override string ToString ()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder("[");
		// A null name is omitted, giving for example
		// [country:1,level:5,head:2,duanGrade:0,online:1].
		if (name != null) {
			builder.Append("name:").Append(name + ",");
		}
		builder.Append("country:").Append(country + ",");
		builder.Append("level:").Append(level + ",");
		builder.Append("head:").Append(head + ",");
		builder.Append("duanGrade:").Append(duanGrade + ",");
		builder.Append("online:").Append(online + ",");
		if (builder[builder.Length-1] == ',') {
			builder.Remove(builder.Length-1, 1);
		}
  		builder.Append("]");
		return builder.ToString();
	}
	
	public string Name{
		get { return name; } 
  		set { name = value; } 
	}
	
	public int Country{
		get { return country; } 
  		set { country = value; } 
	}
	
	public int Level{
		get { return level; } 
  		set { level = value; } 
	}
	
	public int Head{
		get { return head; } 
  		set { head = value; } 
	}
	
	public int DuanGrade{
		get { return duanGrade; } 
  		set { duanGrade = value; } 
	}
	
	public int Online{
		get { return online; } 
  		set { online = value; } 
	}
}
