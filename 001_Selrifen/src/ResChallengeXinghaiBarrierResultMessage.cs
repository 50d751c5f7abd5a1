/*
 * Message with winner and result ints followed by a list of Reward beans, sent as a short count
 * and then each bean in order. ResChallengeXinghaiBarrierResultHandler forwards the read instance
 * to GameCenter.oceanStarSystem.
 */
using UnityEngine;
using System.Collections.Generic;

using Selrifen.NetWorker;

public class ResChallengeXinghaiBarrierResultMessage : Selrifen.NetWorker.Message
{
	private int winner;
	private int result;
	/// <summary>
	/// Starts empty, so a new instance with no rewards writes a count of zero.
	/// </summary>
	private List<Reward> rewards = new List<Reward>();

	public ResChallengeXinghaiBarrierResultMessage() 
	{
				
	}	
			
	public override bool WriteBuff( ByteBuffer buf)
	{
		WriteInt( buf, this.winner );
		WriteInt( buf, this.result );
		// The count is cast to a 16-bit short, so the list fits only up to 32767 rewards.
		WriteShort( buf, (short)rewards.Count );
		for ( int _i3 = 0; _i3 < rewards.Count ; _i3 ++ ) 
		{ 
			WriteBean( buf, rewards[_i3]); 
		} 
				
		return true;
	}
			
	public override bool ReadBuff( ByteBuffer buf)
	{
		this.winner = ReadInt( buf );
		this.result = ReadInt( buf );
		// Rewards are appended to the current list, each read as a bean named "Reward" and then
		// cast back to Reward.
		int length_2 = ReadShort( buf ); 
		for ( int _i3 = 0; _i3 < length_2 ; _i3 ++ ) 
		{ 
			rewards.Add(  (Reward) ReadBean( buf , "Reward" ) ); 
		} 
				
		return true;
	}
			
	public int Winner 
	{
		get 
		{
		    return this.winner;
		}
		set 
		{
		    this.winner = value;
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
			
	public List<Reward> Rewards 
	{
		get 
		{
		    return this.rewards;
		}
		set 
		{
		    this.rewards = value;
		}
	}
			
	public override int GetId()
	{
	        return 129102;
	}
	public override string GetQueue()
	{
	        return null;
	}
	public override string ToString()
	{ 
	    // For an empty list this gives "[winner:1,result:0,rewards:{}]": after "{" there is no
	    // comma to strip, and the comma after "}" is removed before "]".
	    System.Text.StringBuilder sb = new System.Text.StringBuilder( "[" );
	    sb.Append( "winner:" + this.winner + "," );
	    sb.Append( "result:" + this.result + "," );
	    sb.Append( "rewards:{");
	    for( int _i4 = 0; _i4 < rewards.Count; _i4 ++ ){ 
	        sb.Append( rewards[_i4].ToString() ).Append( "," );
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
