using System.Collections;
using UnityEngine;

/// <summary>
/// The opening cartoon after role creation; when it has played, the game moves on to the main scene.
/// </summary>
public class UICartoonEffectForm : MonoBehaviour
{
    const float CartoonTime = 3f;

    public void Show()
    {
        StartCoroutine(PlayCartoon());
    }

    IEnumerator PlayCartoon()
    {
        yield return new WaitForSeconds(CartoonTime);
        Singleton<GameCaseManager>.Instance.ChangeGameState(GameStateId.World);
    }
}
