/// <summary>
/// 登录: scene "Title".
/// </summary>
public class LoginState : GameState
{
    public override string SceneName { get { return "Title"; } }
}
