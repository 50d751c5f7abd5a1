/*
 * On-screen log overlay: Start subscribes addlog to Application.logMessageReceivedThreaded, sets
 * the error log path and disables the component. addlog appends new messages to debugText, and
 * errors and exceptions are also appended to outLog.txt under persistentDataPath through
 * WriteToLog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class DebugTool : MonoBehaviour
{
    private static DebugTool _Instance = null;

    public GameObject DebugFace;
    public Text debugText;
    public static int messageCount = 2000;
    public static List<string> messageList = new List<string>();
    public static List<string> logInfoList = new List<string>();
	static Application.LogCallback oo;
	private static string outpath = string.Empty;
	public static string str = string.Empty;

    public static DebugTool Instance
    {
        get
        {
            return _Instance;
        }
    }

    private void Awake()
    {
        _Instance = this;
    }

    // Use this for initialization
    void Start()
    {
		Application.logMessageReceivedThreaded += addlog;
		outpath = Application.persistentDataPath + "/outLog.txt";
		this.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Update runs only while the component is enabled; then more than four simultaneous
        // touches show DebugFace.
        if (Input.touchCount > 4 && !DebugFace.activeInHierarchy)
        {
            DebugFace.SetActive(true);
        }
    }

    /// <summary>
    /// Relies on Instance and its debugText being set, since messages are written to the text.
    /// Identical condition-plus-trace strings are shown once; after messageList passes
    /// messageCount, each new message replaces the oldest one and the text is rebuilt.
    /// </summary>
    public static void addlog(string condition, string trace, LogType type)
    {
        str = condition + " " + trace + "\n";
        if (type == LogType.Error || type == LogType.Exception)
        {
            logInfoList.Add(System.DateTime.Now + str);
            WriteToLog();
        }

        if (messageList != null && messageList.Count > messageCount)
        {
            messageList.RemoveAt(0);
            messageList.Add(str);
            Instance.debugText.text = string.Concat(messageList);
        }
        else
        {
            if (!messageList.Contains(str))
            {
                Instance.debugText.text += str;
                messageList.Add(str);
            }
        }
    }

    public static void WriteToLog()
    {
        // Opens the file in append mode with UTF-8 for each entry and removes it only after the
        // write, so an entry whose write throws stays queued.
        while(logInfoList.Count> 0)
        {
            using (StreamWriter w = new StreamWriter(outpath, true, Encoding.UTF8))
            {
                w.WriteLine(logInfoList[0]);
            }
            logInfoList.RemoveAt(0);
        }
    }

    public void CleanText()
    {
        // Clearing messageList also resets the duplicate check, so earlier messages can appear
        // again.
        messageList.Clear();
        Instance.debugText.text = string.Empty;
    }
}
