/*
 * On a cross-day notice, calls GameMain.Instance.CrossDayMess, skipping the call while no GameMain
 * instance exists.
 */
using System;
using UnityEngine;
using Selrifen.NetWorker;

public class ResCrossDayHandler : Handler {
	
	public ResCrossDayHandler(){
	}

	public override void Action ()
	{
		ResCrossDayMessage o = (ResCrossDayMessage)message;
		if (GameMain.Instance != null)
		{
            GameMain.Instance.CrossDayMess();
		}
	}
}
