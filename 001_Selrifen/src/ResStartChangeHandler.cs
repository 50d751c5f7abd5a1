/*
 * Casts the message to ResStartChangeMessage and does nothing else with it.
 */
using System;
using Selrifen.NetWorker;

/// <summary>
/// 开始换牌
/// </summary>
public class ResStartChangeHandler:Handler{
    public override void Action(){
        ResStartChangeMessage resPkg=(ResStartChangeMessage)message;
    }
}
