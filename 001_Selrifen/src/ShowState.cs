/*
 * Shows a frames-per-second counter in the top-left corner through OnGUI. Update samples every
 * frame, the average is refreshed every UpdateInterval seconds, and MakeStroke draws the number
 * with a black outline.
 */
using UnityEngine;
using UnityEngine.Profiling;

public class ShowState : MonoBehaviour
{
    public bool ShowUIState = false;

    string mUserMemory;
    string mContent;
    string mFPSAAA;
    string mUIContent;
    long mMonoUsedM;
    long mAllMemory;

    float mAccum = 0.0f;
    float mFrames = 0;
    float mTimeLeft = 0.0f;
    float mFps = 0.0f;
    float UpdateInterval = 0.5f;

    GUIStyle mStyle = new GUIStyle();
    GUIStyle mStyleUIForm = new GUIStyle();
    void Start()
    {
        mStyle.fontSize = 26;
        mStyle.normal.textColor = Color.white;
        mStyleUIForm.fontSize = 12;
        mStyleUIForm.normal.textColor = Color.white;
        mTimeLeft = UpdateInterval;
    }

    // Update is called once per frame
    void Update()
    {        
        UpdateFPS();
    }

    void UpdateUsed()
    {
        mUserMemory = string.Format("Mono Used: {0}\nAll Memory: {1}\nUnUsed Reserved: {2}M\n", mMonoUsedM, mAllMemory, (Profiler.GetTotalUnusedReservedMemoryLong() / 1000000));
        mMonoUsedM = Profiler.GetMonoUsedSizeLong();
        mAllMemory = Profiler.GetTotalAllocatedMemoryLong();
    }

    void UpdateFPS()
    {
        mTimeLeft -= Time.deltaTime;
        // Each frame adds an instantaneous rate scaled by Time.timeScale. At 60 frames per second
        // with timeScale 1 every sample is 60, so after 30 frames (0.5 s) the average reads
        // "60.00".
        mAccum += Time.timeScale / Time.deltaTime;
        ++mFrames;
        if (mTimeLeft <= 0.0)
        {
            // display two fractional digits (f2 format)
            mFps = mAccum / mFrames;
            mFPSAAA = mFps.ToString("f2");

            mTimeLeft = UpdateInterval;
            mAccum = 0.0f;
            mFrames = 0;
        }
    }

    void OnGUI()
    {
        MakeStroke(new Rect(10, 10, 100, 30), mFPSAAA, Color.white, Color.black, 0.5f, mStyle);
    }

    /// <summary>
    /// Fakes an outline by drawing the text in outlineColor at four offsets (up, down, left and
    /// right by outlineWidth), then once in txtColor at the original spot. The position ends where
    /// it started, and the shared style is left with txtColor.
    /// </summary>
    void MakeStroke(Rect position, string txtString, Color txtColor, Color outlineColor, float outlineWidth, GUIStyle style)
    {
        style.normal.textColor = outlineColor;
        position.y -= outlineWidth;
        GUI.Label(position, txtString, style);
        position.y += (outlineWidth * 2);
        GUI.Label(position, txtString, style);
        position.y -= outlineWidth;
        position.x -= outlineWidth;
        GUI.Label(position, txtString, style);
        position.x += (outlineWidth * 2);
        GUI.Label(position, txtString, style);
        position.x -= outlineWidth;
        style.normal.textColor = txtColor;
        GUI.Label(position, txtString, style);
    }
}
