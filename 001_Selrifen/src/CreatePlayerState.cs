/// <summary>
/// 创建角色: scene "CreatePlayer".
/// </summary>
public class CreatePlayerState : GameState
{
    public override string SceneName { get { return "CreatePlayer"; } }
}
