/*
 * Message of five ints (vitality, recoverVitalityTime, vitalityBalloon, recoverVitalityBalloonTime
 * and buyNum), written and read in that order; GetId returns 115103. ResVitalityHandler copies
 * BuyNum into the player data and passes the instance to GameCenter.pveSystem.InitStamina.
 */
using UnityEngine;
using System.Collections.Generic;

using Selrifen.NetWorker;

public class ResVitalityMessage : Selrifen.NetWorker.Message
{
	private int vitality;
	private int recoverVitalityTime;
	private int vitalityBalloon;
	private int recoverVitalityBalloonTime;
	/// <summary>
	/// The last int on the wire; ResVitalityHandler copies it into
	/// Player.PlayerData.TodayBuyEnergyCount.
	/// </summary>
	private int buyNum;

	public ResVitalityMessage() 
	{
				
	}	
			
	public override bool WriteBuff( ByteBuffer buf)
	{
		// All five fields are ints written with the same call, so any order change between here
		// and ReadBuff still parses but moves values into the wrong fields.
		WriteInt( buf, this.vitality );
		WriteInt( buf, this.recoverVitalityTime );
		WriteInt( buf, this.vitalityBalloon );
		WriteInt( buf, this.recoverVitalityBalloonTime );
		WriteInt( buf, this.buyNum );
				
		return true;
	}
			
	public override bool ReadBuff( ByteBuffer buf)
	{
		this.vitality = ReadInt( buf );
		this.recoverVitalityTime = ReadInt( buf );
		this.vitalityBalloon = ReadInt( buf );
		this.recoverVitalityBalloonTime = ReadInt( buf );
		this.buyNum = ReadInt( buf );
				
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
			
	public int VitalityBalloon 
	{
		get 
		{
		    return this.vitalityBalloon;
		}
		set 
		{
		    this.vitalityBalloon = value;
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
	        return 115103;
	}
	public override string GetQueue()
	{
	        return null;
	}
	public override string ToString()
	{ 
	    // For the values 10, 0, 2, 30 and 1 the text is
	    // "[vitality:10,recoverVitalityTime:0,vitalityBalloon:2,recoverVitalityBalloonTime:30,buyNum:1]",
	    // with the final comma stripped.
	    System.Text.StringBuilder sb = new System.Text.StringBuilder( "[" );
	    sb.Append( "vitality:" + this.vitality + "," );
	    sb.Append( "recoverVitalityTime:" + this.recoverVitalityTime + "," );
	    sb.Append( "vitalityBalloon:" + this.vitalityBalloon + "," );
	    sb.Append( "recoverVitalityBalloonTime:" + this.recoverVitalityBalloonTime + "," );
	    sb.Append( "buyNum:" + this.buyNum + "," );
	    if( sb[sb.Length-1] == ',' ){ 
	        sb.Remove( sb.Length-1, 1 );
	    } 
	    sb.Append( "]" );
	    return sb.ToString();
	}
}
