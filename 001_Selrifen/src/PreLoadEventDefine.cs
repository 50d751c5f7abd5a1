/// <summary>
/// Preload ids offset from 400000, giving values from 400002 to 400100. They stay well clear of the
/// core ids 1 to 7 in EventManager's int table.
/// </summary>
public class PreLoadEventDefine
{
    const int EID_BASE = 400000;

    public const int PRELOAD_BEFORE = (EID_BASE + 2);
    public const int PRELOAD_LOADING = (EID_BASE + 3);
    public const int PRELOAD_CALLBACK = (EID_BASE + 4);
    public const int PRELOAD_INIT = (EID_BASE + 10);
    public const int PRELOAD_INIT_PROGRESS = (EID_BASE + 11);
    public const int PRELOAD_GAMESTATE = (EID_BASE + 100);
    
}
