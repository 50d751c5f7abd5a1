/*
 * Message of four ints (vitality, recoverVitalityTime, changeNumber and reason), written by
 * WriteBuff and read by ReadBuff in that exact order; GetId returns 115101. All four are plain
 * ints copied without checks, so a negative changeNumber or any reason value passes through as
 * sent.
 */
using UnityEngine;
using System.Collections.Generic;

using Selrifen.NetWorker;

public class ResVitalityChangeMessage : Selrifen.NetWorker.Message
{
	private int vitality;
	private int recoverVitalityTime;
	private int changeNumber;
	private int reason;

	public ResVitalityChangeMessage() 
	{
				
	}	
			
	public override bool WriteBuff( ByteBuffer buf)
	{
		// All four fields are written by the same WriteInt call, so a reordering would not fail to
		// parse but would silently swap values; keep this order identical to ReadBuff.
		WriteInt( buf, this.vitality );
		WriteInt( buf, this.recoverVitalityTime );
		WriteInt( buf, this.changeNumber );
		WriteInt( buf, this.reason );
				
		return true;
	}
			
	public override bool ReadBuff( ByteBuffer buf)
	{
		this.vitality = ReadInt( buf );
		this.recoverVitalityTime = ReadInt( buf );
		this.changeNumber = ReadInt( buf );
		this.reason = ReadInt( buf );
				
		return true;
	}
			
	public int Vitality 
	{
		get 
		{
		    return this.vitality;
		}
		set 
		{
		    this.vitality = value;
		}
	}
			
	public int RecoverVitalityTime 
	{
		get 
		{
		    return this.recoverVitalityTime;
		}
		set 
		{
		    this.recoverVitalityTime = value;
		}
	}
			
	public int ChangeNumber 
	{
		get 
		{
		    return this.changeNumber;
		}
		set 
		{
		    this.changeNumber = value;
		}
	}
			
	public int Reason 
	{
		get 
		{
		    return this.reason;
		}
		set 
		{
		    this.reason = value;
		}
	}
			
	public override int GetId()
	{
	        return 115101;
	}
	public override string GetQueue()
	{
	        return null;
	}
	public override string ToString()
	{ 
	    // For vitality 10, recovery time 0, changeNumber -5 and reason 1 this gives
	    // "[vitality:10,recoverVitalityTime:0,changeNumber:-5,reason:1]".
	    System.Text.StringBuilder sb = new System.Text.StringBuilder( "[" );
	    sb.Append( "vitality:" + this.vitality + "," );
	    sb.Append( "recoverVitalityTime:" + this.recoverVitalityTime + "," );
	    sb.Append( "changeNumber:" + this.changeNumber + "," );
	    sb.Append( "reason:" + this.reason + "," );
	    if( sb[sb.Length-1] == ',' ){ 
	        sb.Remove( sb.Length-1, 1 );
	    } 
	    sb.Append( "]" );
	    return sb.ToString();
	}
}
