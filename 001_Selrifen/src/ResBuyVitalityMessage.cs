/*
 * Message of two ints, result then buyNum, written by WriteBuff and read by ReadBuff in that
 * order; GetId returns 115104.
 */
using UnityEngine;
using System.Collections.Generic;

using Selrifen.NetWorker;

public class ResBuyVitalityMessage : Selrifen.NetWorker.Message
{
	private int result;
	private int buyNum;

	public ResBuyVitalityMessage() 
	{
				
	}	
			
	public override bool WriteBuff( ByteBuffer buf)
	{
		// result must stay first, because ReadBuff takes the first int as result and the second as
		// buyNum; both are ints, so a swapped order would still parse but with the values
		// exchanged.
		WriteInt( buf, this.result );
		WriteInt( buf, this.buyNum );
				
		return true;
	}
			
	public override bool ReadBuff( ByteBuffer buf)
	{
		this.result = ReadInt( buf );
		this.buyNum = ReadInt( buf );
				
		return true;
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
			
	public int BuyNum 
	{
		get 
		{
		    return this.buyNum;
		}
		set 
		{
		    this.buyNum = value;
		}
	}
			
	public override int GetId()
	{
	        return 115104;
	}
	public override string GetQueue()
	{
	        return null;
	}
	public override string ToString()
	{ 
	    // For result 0 and buyNum 2 this prints "[result:0,buyNum:2]".
	    System.Text.StringBuilder sb = new System.Text.StringBuilder( "[" );
	    sb.Append( "result:" + this.result + "," );
	    sb.Append( "buyNum:" + this.buyNum + "," );
	    if( sb[sb.Length-1] == ',' ){ 
	        sb.Remove( sb.Length-1, 1 );
	    } 
	    sb.Append( "]" );
	    return sb.ToString();
	}
}
