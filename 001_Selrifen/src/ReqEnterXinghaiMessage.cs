/*
 * Request with no payload: WriteBuff and ReadBuff touch no bytes and only report success, and
 * GetId returns 129202.
 */
using UnityEngine;
using System.Collections.Generic;

using Selrifen.NetWorker;

public class ReqEnterXinghaiMessage : Selrifen.NetWorker.Message
{
	public ReqEnterXinghaiMessage() 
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
	        return 129202;
	}
	public override string GetQueue()
	{
	        return null;
	}
	public override string ToString()
	{ 
	    // With no fields the builder holds only "[", so no comma is stripped and the result is
	    // "[]".
	    System.Text.StringBuilder sb = new System.Text.StringBuilder( "[" );
	    if( sb[sb.Length-1] == ',' ){ 
	        sb.Remove( sb.Length-1, 1 );
	    } 
	    sb.Append( "]" );
	    return sb.ToString();
	}
}
