using UnityEngine.SceneManagement;

/// <summary>
/// A stage of the game flow; entering it loads its scene.
/// </summary>
public abstract class GameState
{
    public abstract string SceneName { get; }

    public virtual void OnEnter()
    {
        SceneManager.LoadScene(SceneName);
    }
}
