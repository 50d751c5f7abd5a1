/*
 * Message of two ints, balloon then recoverVitalityBalloonTime, written and read in that order;
 * GetId returns 115102. Both values pass through unchanged, and nothing here checks their range.
 */
using UnityEngine;
using System.Collections.Generic;

using Selrifen.NetWorker;

public class ResVitalityBalloonMessage : Selrifen.NetWorker.Message
{
	private int balloon;
	private int recoverVitalityBalloonTime;

	public ResVitalityBalloonMessage() 
	{
				
	}	
			
	public override bool WriteBuff( ByteBuffer buf)
	{
		// The order must match ReadBuff, which takes the first int as balloon and the second as
		// the recovery time.
		WriteInt( buf, this.balloon );
		WriteInt( buf, this.recoverVitalityBalloonTime );
				
		return true;
	}
			
	public override bool ReadBuff( ByteBuffer buf)
	{
		this.balloon = ReadInt( buf );
		this.recoverVitalityBalloonTime = ReadInt( buf );
				
		return true;
	}
			
	public int Balloon 
	{
		get 
		{
		    return this.balloon;
		}
		set 
		{
		    this.balloon = value;
		}
	}
			
	public int RecoverVitalityBalloonTime 
	{
		get 
		{
		    return this.recoverVitalityBalloonTime;
		}
		set 
		{
		    this.recoverVitalityBalloonTime = value;
		}
	}
			
	public override int GetId()
	{
	        return 115102;
	}
	public override string GetQueue()
	{
	        return null;
	}
	public override string ToString()
	{ 
	    // For balloon 2 and a recovery time of 30 the text is
	    // "[balloon:2,recoverVitalityBalloonTime:30]".
	    System.Text.StringBuilder sb = new System.Text.StringBuilder( "[" );
	    sb.Append( "balloon:" + this.balloon + "," );
	    sb.Append( "recoverVitalityBalloonTime:" + this.recoverVitalityBalloonTime + "," );
	    if( sb[sb.Length-1] == ',' ){ 
	        sb.Remove( sb.Length-1, 1 );
	    } 
	    sb.Append( "]" );
	    return sb.ToString();
	}
}
