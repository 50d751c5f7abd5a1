public enum GameStateId
{
    Login,
    Create,
    World
}
