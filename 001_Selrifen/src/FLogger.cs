using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Log front end over UnityEngine.Debug. Log/LogError join their arguments; when the first one is a
/// format string with "{0", the rest fill it.
/// </summary>
public static class FLogger
{
    public static string Combine(params object[] args)
    {
        if (args == null || args.Length == 0)
        {
            return string.Empty;
        }
        string first = args[0] as string;
        if (first != null && args.Length > 1 && first.Contains("{0"))
        {
            object[] rest = new object[args.Length - 1];
            Array.Copy(args, 1, rest, 0, rest.Length);
            return string.Format(first, rest);
        }
        StringBuilder sb = new StringBuilder();
        foreach (object arg in args)
        {
            sb.Append(arg);
        }
        return sb.ToString();
    }

    public static void Log(params object[] args)
    {
        Debug.Log(Combine(args));
    }

    public static void LogWarning(params object[] args)
    {
        Debug.LogWarning(Combine(args));
    }

    public static void LogError(params object[] args)
    {
        Debug.LogError(Combine(args));
    }

    public static void LogFormat(string format, params object[] args)
    {
        Debug.Log(string.Format(format, args));
    }

    public static void LogErrorFormat(string format, params object[] args)
    {
        Debug.LogError(string.Format(format, args));
    }

    public static void LogException(Exception ex)
    {
        Debug.LogException(ex);
    }

    public static void Assert(bool condition, string format, params object[] args)
    {
        if (!condition)
        {
            Debug.LogError(string.Format(format, args));
        }
    }
}
