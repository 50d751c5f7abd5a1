/// <summary>
/// Holds the current stage of the game flow. The game starts at login (the Loading screen opens the
/// Title scene itself); ChangeGameState enters the new stage, which loads its scene.
/// </summary>
public class GameCaseManager : Singleton<GameCaseManager>
{
    public GameState CurrentProcess { get; private set; }

    protected override void OnInitialize()
    {
        CurrentProcess = new LoginState();
    }

    protected override void OnUninitialize()
    {
        CurrentProcess = null;
    }

    public void ChangeGameState(GameStateId id)
    {
        switch (id)
        {
            case GameStateId.Create:
                CurrentProcess = new CreatePlayerState();
                break;
            case GameStateId.World:
                CurrentProcess = new WorldState();
                break;
            default:
                CurrentProcess = new LoginState();
                break;
        }
        FLogger.Log("ChangeGameState ", id);
        CurrentProcess.OnEnter();
    }
}
