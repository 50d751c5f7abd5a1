/*
 * Keeps only the most recent error text in ERROR_MSG, which both ErrorLog overloads overwrite;
 * WarningLog does nothing, and ByteToString returns null.
 */
namespace Selrifen.NetWorker
{
	/// <summary>
	/// 打印错误日志
	/// </summary>
	class SocketLog
	{
		public static string ERROR_MSG = string.Empty;

		public static void ErrorLog(string msg, object obj)
		{
			SocketLog.ERROR_MSG = msg;
		}

		public static void ErrorLog(string msg)
		{
			SocketLog.ERROR_MSG = msg;
		}

		public static void WarningLog(string msg, object obj)
		{
		}

		public static object ByteToString(byte[] msg, int a, int b)
		{
			return null;
		}
	}
}
