/// <summary>
/// 主界面: scene "GameMain".
/// </summary>
public class WorldState : GameState
{
    public override string SceneName { get { return "GameMain"; } }
}
