/*
 * Request with no payload: WriteBuff and ReadBuff read and write nothing and return true, and
 * GetId returns 115201.
 */
using UnityEngine;
using System.Collections.Generic;

using Selrifen.NetWorker;

public class ReqGetVitalityBalloonMessage : Selrifen.NetWorker.Message
{
	public ReqGetVitalityBalloonMessage() 
	{
				
	}	
			
	public override bool WriteBuff( ByteBuffer buf)
	{
		return true;
	}
			
	public override bool ReadBuff( ByteBuffer buf)
	{
		return true;
	}
			
	public override int GetId()
	{
	        return 115201;
	}
	public override string GetQueue()
	{
	        return null;
	}
	public override string ToString()
	{ 
	    // The builder holds only "[", so the comma check finds nothing to strip and the result is
	    // "[]".
	    System.Text.StringBuilder sb = new System.Text.StringBuilder( "[" );
	    if( sb[sb.Length-1] == ',' ){ 
	        sb.Remove( sb.Length-1, 1 );
	    } 
	    sb.Append( "]" );
	    return sb.ToString();
	}
}
