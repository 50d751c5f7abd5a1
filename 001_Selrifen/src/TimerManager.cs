using System.Collections.Generic;

/// <summary>
/// Steps every timer on the fixed timestep and drops the stopped ones.
/// </summary>
public class TimerManager : Singleton<TimerManager>
{
    List<Timer> mTimers = new List<Timer>();

    public Timer NewTimer(int interval, int delay, bool loop)
    {
        Timer timer = new Timer(interval, delay, loop);
        mTimers.Add(timer);
        return timer;
    }

    protected override void OnUninitialize()
    {
        mTimers.Clear();
    }

    protected override void OnFixedUpdate(float fixedDeltaTime)
    {
        for (int i = 0; i < mTimers.Count; i++)
        {
            mTimers[i].Tick(fixedDeltaTime);
        }
        mTimers.RemoveAll(t => t.IsStopped);
    }
}
