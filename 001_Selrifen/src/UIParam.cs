/*
 * Pooled, reference-counted parameter bag passed to UI screens: take one from Normal, fill it with
 * the chaining setters and typed user data, and let Retain and Release count its holders. When
 * Release drops the count to zero, the object is cleared and queued for reuse, so a holder must
 * not keep using it after its last release.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 参数
/// </summary>
public class UIParam : Ref
{
    // 池
    static Queue<UIParam> mParamQueues = new Queue<UIParam>();
    // 池缓存个数
    static int mMaxParamPoolCount = 100;

    /// <summary>
    /// Number of holders; Retain raises it and Release lowers it, clamping at zero.
    /// </summary>
    private int mUseCount = 0;

    public static UIParam Normal
    {
        get
        {
            // Pooled instances come back already cleared by Recycle.
            if (mParamQueues.Count > 0)
            {
                return mParamQueues.Dequeue();
            }
            return new UIParam();
        }
    }

    private static void Recycle(UIParam param)
    {
        // 清除本类数据
        param.ClearBaseData();
        param.ClearUserData();

        // The check rejects only when more than 100 are queued, so the pool can reach 101 entries;
        // any extra params are dropped.
        if (mParamQueues.Count > mMaxParamPoolCount)
            return;

        // 加入池内
        mParamQueues.Enqueue(param);
    }

    // 使用次数 增加
    public void Retain()
    {
        mUseCount++;
    }

    // 使用次数 减少, 如果 为 0 则 加入队列 ,目前使用如果有为1 的 必须调用一次, 为 0 会被收到池内
    public bool Release()
    {
        // Releasing a param that was never retained also recycles it: the count goes to -1, is
        // reset to 0, and Recycle runs. The return value tells whether it was recycled.
        mUseCount--;
        if (mUseCount <= 0)
        {
            mUseCount = 0;
            // 加入池内
            Recycle(this);
            return true;
        }
        return false;
    }

    #region IntValue
    // int 参数
    int mIntValue = 0;
    public int IntValue
    {
        get
        {
            return mIntValue;
        }
        set
        {
            mIntValue = value;
        }
    }

    public UIParam SetIntValue(int value)
    {
        mIntValue = value;
        return this;
    }
    #endregion
    #region FloatValue
    // float 参数
    float mFloatValue = 0;
    public float FloatValue
    {
        get
        {
            return mFloatValue;
        }
        set
        {
            mFloatValue = value;
        }
    }

    public UIParam SetFloatValue(float value)
    {
        mFloatValue = value;
        return this;
    }
    #endregion
    #region BoolValue
    // bool 参数
    bool mBoolValue = false;
    public bool BoolValue
    {
        get
        {
            return mBoolValue;
        }
        set
        {
            mBoolValue = value;
        }
    }

    public UIParam SetBoolValue(bool value)
    {
        mBoolValue = value;
        return this;
    }
    #endregion
    #region StringValue
    // string 参数
    string mStringValue = null;
    public string StringValue
    {
        get
        {
            return mStringValue;
        }
        set
        {
            mStringValue = value;
        }
    }

    public UIParam SetStringValue(string value)
    {
        mStringValue = value;
        return this;
    }
    #endregion

    #region ObjectValue
    List<UIParamUserDataBase> mUserData;
    public int CountUserData
    {
        get
        {
            if (mUserData != null)
                return mUserData.Count;
            return 0;
        }
    }

    public T GetUserData<T>()
    {
        return GetUserData<T>(0);
    }
    /// <summary>
    /// Index 0 is the first item added. An empty list or an index past the end returns default(T),
    /// a negative index throws, and a stored type other than T makes the cast throw, so Is&lt;T&gt;
    /// can be checked first.
    /// </summary>
    public T GetUserData<T>(int index)
    {
        if (mUserData != null && mUserData.Count > 0 && index < mUserData.Count)
        {
            UIParamUserData<T> userData = (UIParamUserData<T>)mUserData[index];
            return userData.CurrentObject;
        }
        return default(T);
    }
    /// <summary>
    /// Each value is wrapped in UIParamUserData&lt;T&gt;, so items of different types share one
    /// list and are read back by position.
    /// </summary>
    public UIParam AddUserData<T>(T value)
    {
        if (mUserData == null)
        {
            mUserData = new List<UIParamUserDataBase>();
        }
        UIParamUserData<T> createUserdata = new UIParamUserData<T>(value);
        mUserData.Add(createUserdata);
        return this;
    }
    public UIParam AddUserDatas<T>(params T[] values)
    {
        if (mUserData == null)
        {
            mUserData = new List<UIParamUserDataBase>();
        }
        for (int i = 0; i < values.Length; i++)
        {
            UIParamUserData<T> createUserdata = new UIParamUserData<T>(values[i]);
            mUserData.Add(createUserdata);
        }
        return this;
    }

    /// <summary>
    /// Checks the exact wrapper type at index; returns false when no data exists or the index is
    /// past the end.
    /// </summary>
    public bool Is<T>(int index = 0)
    {
        if (mUserData != null && mUserData.Count > 0 && index < mUserData.Count)
        {
            return mUserData[index] is UIParamUserData<T>;
        }
        return false;
    }

    /// <summary>
    /// Keeps the list instance and only empties it, so a pooled param reuses its storage.
    /// </summary>
    public UIParam ClearUserData()
    {
        if (mUserData != null)
        {
            mUserData.Clear();
        }
        return this;
    }

    #endregion

    /// <summary>
    /// Resets the four plain values to their defaults; Recycle calls it together with
    /// ClearUserData.
    /// </summary>
    public UIParam ClearBaseData()
    {
        IntValue = 0;
        FloatValue = 0;
        BoolValue = false;
        StringValue = null;
        return this;
    }
}

public abstract class UIParamUserDataBase : Ref
{

}

// 持有对象
public class UIParamUserData<T> : UIParamUserDataBase
{
    public UIParamUserData(T t)
    {
        CurrentObject = t;
    }

    public T CurrentObject { get; set; }
}


public class UICommon
{
}

/// <summary>
/// ui 管理 时需要 引用计数 UIParam 的 数据类型
/// </summary>
public abstract class Ref
{
    /// <summary>
    /// Prefixes the message with the runtime type name. The content is itself a format string, so
    /// literal braces in it must be doubled.
    /// </summary>
    public void Log(string content, params object[] args)
    {
        FLogger.Log(string.Format("对象 [ {0} ] : {1}", this.GetType().Name, string.Format(content, args)));
    }

    public void LogWarning(string content, params object[] args)
    {
        FLogger.LogWarning(string.Format("对象 [ {0} ] 警告 : {1}", this.GetType().Name, string.Format(content, args)));
    }

    public void LogError(string content, params object[] args)
    {
        FLogger.LogError(string.Format("对象 [ {0} ] 引发错误 : {1}", this.GetType().Name, string.Format(content, args)));
    }
}
