/*
 * Message with date and winTimes ints, followed by two lists: barrier strings and forbiddenRaces
 * ints. Each list goes on the wire as a short count and then its items, barriers before
 * forbiddenRaces, and ReadBuff reads them in the same sequence. ResXinghaiBarriersHandler forwards
 * the read instance to GameCenter.oceanStarSystem.
 */
using UnityEngine;
using System.Collections.Generic;

using Selrifen.NetWorker;

public class ResXinghaiBarriersMessage : Selrifen.NetWorker.Message
{
	private int date;
	private int winTimes;
	/// <summary>
	/// Both lists start empty, so a fresh instance writes two zero counts.
	/// </summary>
	private List<string> barriers = new List<string>();
	private List<int> forbiddenRaces = new List<int>();

	public ResXinghaiBarriersMessage() 
	{
				
	}	
			
	public override bool WriteBuff( ByteBuffer buf)
	{
		WriteInt( buf, this.date );
		WriteInt( buf, this.winTimes );
		// The counts are cast to short, so each list fits only up to 32767 items.
		WriteShort( buf, (short)barriers.Count );
		for ( int _i3 = 0; _i3 < barriers.Count ; _i3 ++ ) 
		{ 
			WriteString( buf, barriers[_i3]); 
		} 
		WriteShort( buf, (short)forbiddenRaces.Count );
		for ( int _i4 = 0; _i4 < forbiddenRaces.Count ; _i4 ++ ) 
		{ 
			WriteInt( buf, forbiddenRaces[_i4]); 
		} 
				
		return true;
	}
			
	public override bool ReadBuff( ByteBuffer buf)
	{
		this.date = ReadInt( buf );
		this.winTimes = ReadInt( buf );
		// Items are appended to whatever the list already holds; on a new instance that is
		// nothing.
		int length_2 = ReadShort( buf ); 
		for ( int _i3 = 0; _i3 < length_2 ; _i3 ++ ) 
		{ 
			barriers.Add(  ReadString( buf ) ); 
		} 
		int length_3 = ReadShort( buf ); 
		for ( int _i4 = 0; _i4 < length_3 ; _i4 ++ ) 
		{ 
			forbiddenRaces.Add(  ReadInt( buf ) ); 
		} 
				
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
			
	public int WinTimes 
	{
		get 
		{
		    return this.winTimes;
		}
		set 
		{
		    this.winTimes = value;
		}
	}
			
	public List<string> Barriers 
	{
		get 
		{
		    return this.barriers;
		}
		set 
		{
		    this.barriers = value;
		}
	}
			
	public List<int> ForbiddenRaces 
	{
		get 
		{
		    return this.forbiddenRaces;
		}
		set 
		{
		    this.forbiddenRaces = value;
		}
	}
			
	public override int GetId()
	{
	        return 129103;
	}
	public override string GetQueue()
	{
	        return null;
	}
	public override string ToString()
	{ 
	    // Each list prints in braces with its last comma stripped, followed by one more comma. For
	    // date 3, winTimes 1, barriers a and b and no races this gives
	    // "[date:3,winTimes:1,barriers:{a,b},forbiddenRaces:{}]".
	    System.Text.StringBuilder sb = new System.Text.StringBuilder( "[" );
	    sb.Append( "date:" + this.date + "," );
	    sb.Append( "winTimes:" + this.winTimes + "," );
	    sb.Append( "barriers:{");
	    for( int _i5 = 0; _i5 < barriers.Count; _i5 ++ ){ 
	        sb.Append( barriers[_i5].ToString() ).Append( "," );
	    }
	    if( sb[sb.Length-1] == ',' ){ 
	        sb.Remove( sb.Length-1, 1 );
	    } 
	    sb.Append( "}," );
	    sb.Append( "forbiddenRaces:{");
	    for( int _i6 = 0; _i6 < forbiddenRaces.Count; _i6 ++ ){ 
	        sb.Append( forbiddenRaces[_i6] ).Append( "," );
	    }
	    if( sb[sb.Length-1] == ',' ){ 
	        sb.Remove( sb.Length-1, 1 );
	    } 
	    sb.Append( "}," );
	    if( sb[sb.Length-1] == ',' ){ 
	        sb.Remove( sb.Length-1, 1 );
	    } 
	    sb.Append( "]" );
	    return sb.ToString();
	}
}
