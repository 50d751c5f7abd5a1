/// <summary>
/// Shared enums and delegate shapes: an audio channel, trigger conditions, welfare
/// buttons, asset classes and card pack kinds, plus generic callback signatures with return, ref,
/// out and params variants.
/// </summary>
public enum AudioTypeCode
{
    None,
    Ambient,
    Music,
    Sfx,
    Speech,
    UI
}

/// <summary>
/// In every CallbackOut the last type parameter is the return type, and the ones before it are the
/// arguments in order.
/// </summary>
public delegate T CallbackOut<U, T>(U arg);
public delegate T CallbackOut<T>();
public delegate T CallbackOut<U, V, T>(U arg1, V arg2);
public delegate T CallbackOut<U, V, X, T>(U arg1, V arg2, X arg3);
public delegate T CallbackOut<U, V, X, Y, T>(U arg1, V arg2, X arg3, Y arg4);
public delegate void CallbackRef<T>(ref T arg1);
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
public delegate void Callback<T, U, V, X>(T arg1, U arg2, V arg3, X arg4);
/// <summary>
/// Returns an IEnumerator, the shape Unity's StartCoroutine accepts.
/// </summary>
public delegate System.Collections.IEnumerator ActionEnumerator();
public delegate void BattleOverCallback();

public enum ConditionType
{

    /// <summary>
    /// The values are explicit and 5 to 9 are unassigned, so 战斗开始前 stays 10 whatever the member
    /// order.
    /// </summary>
    点击屏幕 = 0,

    第N回合开始 = 1,

    部署完成 = 2,

    出拳点击 = 3,

    退出战斗 = 4,

    战斗开始前 = 10,

}
public enum BoonBtnType
{
    /// <summary>
    /// None is -1, so MonthCard takes 0 and the rest follow.
    /// </summary>
    None  = -1,
    MonthCard,
    SignInOfWeek,
    LevelGift,
    Integration
}

public delegate void DelegateVoid();
/// <summary>
/// params lets callers pass any number of loose arguments, boxed into one object array.
/// </summary>
public delegate void DelegateMulti(params object[] parameters);
public delegate void DelegateSingle(object param);
public delegate T DelegateVoidRt<T>();
public delegate T DelegateMultiRt<T>(params object[] parameters);
public delegate T DelegateSingleRt<T>(object param);
public delegate void DelegateVoidRef(ref object reference);
public delegate void DelegateMultiRef(ref object reference, params object[] parameters);
public delegate void DelegateSingleRef(ref object reference, object param);
public delegate T DelegateVoidRtRef<T>(ref object reference);
public delegate T DelegateMultiRtRef<T>(ref object reference, params object[] parameters);
public delegate T DelegateSingleRtRef<T>(ref object reference, object param);
public delegate void DelegateVoidOut(out object o);
public delegate void DelegateMultiOut(out object o, params object[] parameters);
public delegate void DelegateSingleOut(out object o, object param);
public delegate T DelegateVoidRtOut<T>(out object o);
public delegate T DelegateMultiRtOut<T>(out object o, params object[] parameters);
public delegate T DelegateSingleRtOut<T>(out object o, object param);

public enum ClassesType
{
	NONE,
	ANIMATIONCLIP,
	TEXTURE,
	MATERIAL,
	MESH,
	AUDIOCLIP,
	ANIMATORCONTROLLER,
	PREFAB,
	LEVEL,
	LIGHTMAP,
	ASSET,
	ATLAS,
	FONTS,
    STREAMINGASSETS,
	OTHER,
	/// <summary>
	/// AMOUNT comes out as 15, the count of entries before it.
	/// </summary>
	AMOUNT
}
public delegate void CloseWin();
public enum CardPackType
{
    /// <summary>
    /// Numbering starts at 1, so no member is 0, which is the default for an unset field. The
    /// unnumbered entries continue from Expert, ending with Secret at 10.
    /// </summary>
    Novice = 1,
    Launch = 2,
    Expert = 3,
    Empire,
    Boulder,
    BuddhistMood,

    Lineage,
    Purgatory,
    WinterGod,
    Secret
}
