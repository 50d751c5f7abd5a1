/*
 * Request carrying a single int, buyNum, which WriteBuff writes and ReadBuff reads back as one
 * int; GetId returns 115202.
 */
using UnityEngine;
using System.Collections.Generic;

using Selrifen.NetWorker;

public class ReqBuyVitalityMessage : Selrifen.NetWorker.Message
{
	private int buyNum;

	public ReqBuyVitalityMessage() 
	{
				
	}	
			
	public override bool WriteBuff( ByteBuffer buf)
	{
		WriteInt( buf, this.buyNum );
				
		return true;
	}
			
	public override bool ReadBuff( ByteBuffer buf)
	{
		this.buyNum = ReadInt( buf );
				
		return true;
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
	        return 115202;
	}
	public override string GetQueue()
	{
	        return null;
	}
	public override string ToString()
	{ 
	    // For buyNum 3 this prints "[buyNum:3]": the comma after the last field is stripped before
	    // the closing bracket is added.
	    System.Text.StringBuilder sb = new System.Text.StringBuilder( "[" );
	    sb.Append( "buyNum:" + this.buyNum + "," );
	    if( sb[sb.Length-1] == ',' ){ 
	        sb.Remove( sb.Length-1, 1 );
	    } 
	    sb.Append( "]" );
	    return sb.ToString();
	}
}
