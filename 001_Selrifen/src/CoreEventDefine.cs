/// <summary>
/// Int ids for EventManager's int-keyed overloads. They count up from a base of 0, so they run 1 to
/// 7. Other id sets start from much higher bases, such as 400002 for preloading, so the ranges
/// never overlap.
/// </summary>
public class CoreEventDefine
{
    const int EID_BASE = 0;


    public const int EID_CORE_DAY_TIMESPAN_CHANGED = (EID_BASE + 1);
    public const int EID_CORE_MEMORY_LEVEL_CHANGED = (EID_BASE + 2);
    public const int EID_CORE_FPS_LEVEL_CHANGED = (EID_BASE + 3);
    public const int EID_CORE_UPDATE_BASE_RES = (EID_BASE + 4);

    public const int EID_EVENT_CAMERAFOLLOWDIS_CHANGED = (EID_BASE + 5);
    public const int EID_EVENT_CAMERAYAW_CHANGED = (EID_BASE + 6);
    public const int EID_EVENT_CAMERAPITCH_CHANGED = (EID_BASE + 7);
  
 }
