/// <summary>
/// Static hook holder: callers assign the delegates getevnet, getbufmod, getCardMod, DebugLog and
/// WriteLogFile, and the three Get methods only forward to them, so a Get call before its delegate
/// is assigned throws NullReferenceException.
/// </summary>
public class DBtools
{
	public delegate UnitBuffMod _GetBuffMod(int ID);
	public delegate EventMod _GetEventMod(string eventName);
	public delegate dCard _getCardMod(int ID);
	public static DBtools._GetEventMod getevnet;
	public static DBtools._GetBuffMod getbufmod;
	public static DBtools._getCardMod getCardMod;

	static public bool 未初始化=true;
	public static EventMod GetEventMod(string eventName)
	{
		return getevnet(eventName);
	}
	public static UnitBuffMod GetBuffMod(int ID)
	{
		return getbufmod(ID);
	}
	public static dCard GetCardMod(int ID)
	{
		return getCardMod(ID);
	}


	

	public delegate void debugLog(string ID);
	public delegate void delegateWriteLogFile(string folder,string file_name,string text);

	public static debugLog DebugLog;
	public static delegateWriteLogFile WriteLogFile;
}
