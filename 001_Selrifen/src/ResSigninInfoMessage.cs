/*
 * Server message with three ints, siginTimes, signinRound and signinDeal, carried in that order
 * with no prefix, plus a fixed id. ResSigninInfoHandler passes it to the sign system.
 */
using System;
using Selrifen.NetWorker;

public class ResSigninInfoMessage : Selrifen.NetWorker.Message
{
	private int siginTimes;
	private int signinRound;
	private int signinDeal;
	public ResSigninInfoMessage ()
	{
	}
	/// <summary>
	/// Exactly three ints are written, so the reader must take three ints in the same order or the
	/// values shift.
	/// </summary>
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf,siginTimes);
		WriteInt (buf,signinRound);
		WriteInt (buf,signinDeal);
		return true;
	}
	public override bool ReadBuff (ByteBuffer buf)
	{
		siginTimes = ReadInt (buf);
		signinRound = ReadInt (buf);
		signinDeal = ReadInt (buf);
		return true;
	}
	public int SiginTimes {
		set { siginTimes = value;}
		get {return siginTimes;}
	} 
	public int SigninRound {
		set { signinRound = value;}
		get {return signinRound;}
	} 
	public int SigninDeal {
		set { signinDeal = value;}
		get {return signinDeal;}
	} 
	public override int GetId ()
	{
		return 109101;
	}
	public override String GetQueue ()
	{
		return null;
	}
	public override String ToString() 
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder("[");
		sb.Append("siginTimes:" + siginTimes + ",");
		sb.Append("signinRound:" + signinRound + ",");
		sb.Append("signinDeal:" + signinDeal + ",");
		// Values 1, 2 and 0 print as [siginTimes:1,signinRound:2,signinDeal:0] after the trailing
		// comma is removed.
		if (sb[sb.Length-1] == ','){
			sb.Remove(sb.Length-1, 1);
		}
		sb.Append("]");
		return sb.ToString();
	}
}
