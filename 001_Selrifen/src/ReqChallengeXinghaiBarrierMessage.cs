/*
 * Request with three fields in a fixed wire order: date as an int, cardGroupId as a long and
 * challengeBarrier as a string. ReadBuff reads them in that same order, so WriteBuff, ReadBuff and
 * the peer must stay in step whenever a field is added or moved.
 */
using UnityEngine;
using System.Collections.Generic;

using Selrifen.NetWorker;

public class ReqChallengeXinghaiBarrierMessage : Selrifen.NetWorker.Message
{
	private int date;
	private long cardGroupId;
	private string challengeBarrier;

	public ReqChallengeXinghaiBarrierMessage() 
	{
				
	}	
			
	public override bool WriteBuff( ByteBuffer buf)
	{
		WriteInt( buf, this.date );
		WriteLong( buf, this.cardGroupId );
		WriteString( buf, this.challengeBarrier );
				
		return true;
	}
			
	public override bool ReadBuff( ByteBuffer buf)
	{
		this.date = ReadInt( buf );
		this.cardGroupId = ReadLong( buf );
		this.challengeBarrier = ReadString( buf );
				
		return true;
	}
			
	public int Date 
	{
		get 
		{
		    return this.date;
		}
		set 
		{
		    this.date = value;
		}
	}
			
	public long CardGroupId 
	{
		get 
		{
		    return this.cardGroupId;
		}
		set 
		{
		    this.cardGroupId = value;
		}
	}
			
	public string ChallengeBarrier 
	{
		get 
		{
		    return this.challengeBarrier;
		}
		set 
		{
		    this.challengeBarrier = value;
		}
	}
			
	public override int GetId()
	{
	        return 129201;
	}
	public override string GetQueue()
	{
	        return null;
	}
	public override string ToString()
	{ 
	    // For date 7, cardGroupId 5 and a null challengeBarrier the text is
	    // "[date:7,cardGroupId:5]", because a null challengeBarrier is left out rather than
	    // printed.
	    System.Text.StringBuilder sb = new System.Text.StringBuilder( "[" );
	    sb.Append( "date:" + this.date + "," );
	    sb.Append( "cardGroupId:" + this.cardGroupId + "," );
	    if ( this.challengeBarrier != null){ 
	        sb.Append( "challengeBarrier:" + this.challengeBarrier.ToString() + "," );
	    }
	    if( sb[sb.Length-1] == ',' ){ 
	        sb.Remove( sb.Length-1, 1 );
	    } 
	    sb.Append( "]" );
	    return sb.ToString();
	}
}
