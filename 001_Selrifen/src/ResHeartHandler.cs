/*
 * Casts the reply to ResHeartMessage and forwards it to heartSystem.OnHearMsgReceive.
 */
using System;
using UnityEngine;
using Selrifen.NetWorker;

public class ResHeartHandler : Handler {
	
	public ResHeartHandler()
    {
	}

	public override void Action ()
	{
		ResHeartMessage o = (ResHeartMessage)message;
        GameCenter.heartSystem.OnHearMsgReceive(o);
	}
}
