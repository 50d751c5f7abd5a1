using UnityEngine;

/// <summary>
/// Drives GameCenter from Unity's frame loop.
/// </summary>
public class GameCenterScript : MonoBehaviour
{
    void Awake()
    {
        GameCenter.Initialize();
    }

    void Update()
    {
        GameCenter.Update(Time.deltaTime);
    }

    void LateUpdate()
    {
        GameCenter.LateUpdate(Time.deltaTime);
    }

    void FixedUpdate()
    {
        GameCenter.FixedUpdate(Time.fixedDeltaTime);
    }

    void OnDestroy()
    {
        GameCenter.Uninitialize();
    }
}
