/// <summary>
/// A timer stepped by TimerManager: calls mTickHandler every mInterval seconds after mDelay, once or
/// repeatedly.
/// </summary>
public class Timer
{
    public Callback mTickHandler;
    float mInterval;
    float mDelay;
    bool mLoop;
    public bool IsStopped { get; private set; }
    float mElapsed;

    public Timer(float interval, float delay, bool loop)
    {
        mInterval = interval;
        mDelay = delay;
        mLoop = loop;
    }

    public void Stop()
    {
        IsStopped = true;
    }

    public void Tick(float deltaTime)
    {
        mElapsed += deltaTime;
        while (!IsStopped && mElapsed >= mDelay + mInterval)
        {
            mElapsed -= mInterval;
            if (!mLoop)
            {
                IsStopped = true;
            }
            if (mTickHandler != null)
            {
                mTickHandler();
            }
            if (mInterval <= 0)
            {
                break;
            }
        }
    }
}
