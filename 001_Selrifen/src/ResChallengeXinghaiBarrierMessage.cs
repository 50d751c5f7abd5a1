/*
 * Message carrying cardGroupId as a long, then result and fightstate as ints, written and read in
 * that order; ResChallengeXinghaiBarrierHandler passes a read instance to
 * GameCenter.oceanStarSystem.
 */
using UnityEngine;
using System.Collections.Generic;

using Selrifen.NetWorker;

public class ResChallengeXinghaiBarrierMessage : Selrifen.NetWorker.Message
{
	private long cardGroupId;
	private int result;
	private int fightstate;

	public ResChallengeXinghaiBarrierMessage() 
	{
				
	}	
			
	public override bool WriteBuff( ByteBuffer buf)
	{
		// The long comes first, so ReadBuff must call ReadLong before its two ReadInt calls;
		// reordering either side would misread every field after it.
		WriteLong( buf, this.cardGroupId );
		WriteInt( buf, this.result );
		WriteInt( buf, this.fightstate );
				
		return true;
	}
			
	public override bool ReadBuff( ByteBuffer buf)
	{
		this.cardGroupId = ReadLong( buf );
		this.result = ReadInt( buf );
		this.fightstate = ReadInt( buf );
				
		return true;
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
			
	public int Result 
	{
		get 
		{
		    return this.result;
		}
		set 
		{
		    this.result = value;
		}
	}
			
	public int Fightstate 
	{
		get 
		{
		    return this.fightstate;
		}
		set 
		{
		    this.fightstate = value;
		}
	}
			
	public override int GetId()
	{
	        return 129101;
	}
	public override string GetQueue()
	{
	        return null;
	}
	public override string ToString()
	{ 
	    // For cardGroupId 5, result 0 and fightstate 1 the text is
	    // "[cardGroupId:5,result:0,fightstate:1]".
	    System.Text.StringBuilder sb = new System.Text.StringBuilder( "[" );
	    sb.Append( "cardGroupId:" + this.cardGroupId + "," );
	    sb.Append( "result:" + this.result + "," );
	    sb.Append( "fightstate:" + this.fightstate + "," );
	    if( sb[sb.Length-1] == ',' ){ 
	        sb.Remove( sb.Length-1, 1 );
	    } 
	    sb.Append( "]" );
	    return sb.ToString();
	}
}
