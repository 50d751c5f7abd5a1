using System;
using Selrifen.NetWorker;

/// <summary>
/// Sends a heartbeat (100201) every HeartInterval seconds from the network thread and keeps the
/// server clock (Unix seconds) from the replies (100101), running on between them. Until the first
/// reply the local clock stands in.
/// </summary>
public class HeartSystem
{
    const float HeartInterval = 10f;

    readonly object mLock = new object();
    int mServerTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    DateTime mReceiveTime = DateTime.UtcNow;
    float mElapsedMs;

    public int ServerTime
    {
        get
        {
            lock (mLock)
            {
                return mServerTime + (int)(DateTime.UtcNow - mReceiveTime).TotalSeconds;
            }
        }
    }

    public int GetServerTime()
    {
        return ServerTime;
    }

    /// <summary>
    /// Called by the network thread with the milliseconds since the last call.
    /// </summary>
    public void Update(float deltaMs)
    {
        mElapsedMs += deltaMs;
        if (mElapsedMs < HeartInterval * 1000f)
        {
            return;
        }
        mElapsedMs = 0f;
        ReqHeartMessage msg = new ReqHeartMessage();
        Networker.Instance.SendMessage(msg, msg.GetId());
    }

    public void OnHearMsgReceive(ResHeartMessage msg)
    {
        lock (mLock)
        {
            mServerTime = msg.Time;
            mReceiveTime = DateTime.UtcNow;
        }
    }

    public void Uninitialize()
    {
        mElapsedMs = 0f;
    }
}
