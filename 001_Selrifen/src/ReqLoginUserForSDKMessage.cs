/*
 * Login request that carries a platform token plus device and advertising identifiers. A caller
 * fills the properties, then WriteBuff puts twelve fields onto the buffer in a fixed order, and
 * ReadBuff reads them back in that same order, so the two lists and the server's layout must
 * change together. ToString builds a log line that skips null strings and hides the token.
 */
using System.Text;
using Selrifen.NetWorker;


/// <summary>
/// 玩家登陆SDK
/// </summary>
public class ReqLoginUserForSDKMessage : Message {

    private string platformName;
    private int serverId;
    private string name;
    private string token;
    private int reconnect;//是否重连
    private string deviceVer;
    private string deviceOs;
    private string device;
    private string language;
    private string androidId;
    private string gaId;
    private string iosId;

    public ReqLoginUserForSDKMessage() {
    }

	/// <summary>
	/// The order here is the wire format: string, int, two strings, int, then seven strings. Adding
	/// or moving a field without the same change in ReadBuff and on the server shifts every later
	/// field.
	/// </summary>
	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteString (buf, platformName);
		WriteInt (buf, serverId);
		WriteString (buf, name);
		WriteString (buf, token);
		WriteInt (buf, reconnect);
		WriteString (buf, deviceVer);
		WriteString (buf, deviceOs);
		WriteString (buf, device);
		WriteString (buf, language);
		WriteString (buf, androidId);
		WriteString (buf, gaId);
		WriteString (buf, iosId);
		return true;
	}

	/// <summary>
	/// Mirrors WriteBuff field by field; each read consumes from the buffer's current position, so
	/// one wrong type throws off every field after it.
	/// </summary>
	public override bool ReadBuff (ByteBuffer buf)
	{
		platformName = ReadString (buf);
		serverId = ReadInt (buf);
		name = ReadString (buf);
		token = ReadString (buf);
		reconnect = ReadInt (buf);
		deviceVer = ReadString (buf);
		deviceOs = ReadString (buf);
		device = ReadString (buf);
		language = ReadString (buf);
		androidId = ReadString (buf);
		gaId = ReadString (buf);
		iosId = ReadString (buf);
		return true;
	}
	
	public string PlatformName {
		get{ return platformName; }
		set{ platformName = value; }
	}
	
	public int ServerId {
		get{ return serverId; }
		set{ serverId = value; }
	}
	
	public string Name {
		get{ return name; }
		set{ name = value; }
	}
	
	public string Token {
		get{ return token; }
		set{ token = value; }
	}
	
	public int Reconnect {
		get{ return reconnect; }
		set{ reconnect = value; }
	}
	
	public string DeviceVer {
		get{ return deviceVer; }
		set{ deviceVer = value; }
	}
	
	public string DeviceOs {
		get{ return deviceOs; }
		set{ deviceOs = value; }
	}
	
	public string Device {
		get{ return device; }
		set{ device = value; }
	}
	
	public string Language {
		get{ return language; }
		set{ language = value; }
	}
	
	public string AndroidId {
		get{ return androidId; }
		set{ androidId = value; }
	}
	
	public string GaId {
		get{ return gaId; }
		set{ gaId = value; }
	}
	
	public string IosId {
		get{ return iosId; }
		set{ iosId = value; }
	}
	
	public override int GetId()
	{
		return 101204;
	}
	
	public override string GetQueue ()
	{
		return null;
	}
	
	public override string ToString()
	{
		StringBuilder buf = new StringBuilder ("[");
		if(platformName != null)
		{
			buf.Append("platformName:" + platformName.ToString () + ",");
		}
		// Int fields have no null state, so they are always printed, zeros included.
		buf.Append("serverId:" + serverId + ",");
		if(name != null)
		{
			buf.Append("name:" + name.ToString () + ",");
		}
		if(token != null)
		{
			// Only the token's presence is logged; its value is replaced by *** so it never
			// reaches the text.
			buf.Append("token:***,");
		}
		buf.Append("reconnect:" + reconnect + ",");
		if(deviceVer != null)
		{
			buf.Append("deviceVer:" + deviceVer.ToString () + ",");
		}
		if(deviceOs != null)
		{
			buf.Append("deviceOs:" + deviceOs.ToString () + ",");
		}
		if(device != null)
		{
			buf.Append("device:" + device.ToString () + ",");
		}
		if(language != null)
		{
			buf.Append("language:" + language.ToString () + ",");
		}
		if(androidId != null)
		{
			buf.Append("androidId:" + androidId.ToString () + ",");
		}
		if(gaId != null)
		{
			buf.Append("gaId:" + gaId.ToString () + ",");
		}
		if(iosId != null)
		{
			buf.Append("iosId:" + iosId.ToString () + ",");
		}
		// Drops the comma after the last entry: with only serverId 3 and reconnect 0 set,
		// "[serverId:3,reconnect:0," becomes "[serverId:3,reconnect:0]".
		if(buf[buf.Length - 1] == ',')
		{
			buf.Remove(buf.Length - 1, 1);
		}
		buf.Append ("]");
		return buf.ToString ();
	}
}
