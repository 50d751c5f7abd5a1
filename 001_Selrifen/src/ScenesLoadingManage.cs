/*
 * On Start, loads every scene named in scenesNames in array order with loadSceneMode, Additive
 * unless set otherwise in the Inspector, using LoadSceneAsync or LoadScene depending on isAsync.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ScenesLoadingManage : MonoBehaviour {//场景管理


    [SerializeField]
    private string[] scenesNames;//载入场景的名稱list
    [SerializeField]
    private bool isAsync;//是否异步加载
    [SerializeField]
    private LoadSceneMode loadSceneMode = LoadSceneMode.Additive;//加载场景模式

    // Use this for initialization
    void Start () {
        if (isAsync)
        {
            foreach (string scenesName in scenesNames)
            {
                // The async operations are started but not awaited, so these scenes finish on
                // later frames.
                SceneManager.LoadSceneAsync(scenesName, loadSceneMode);//异步载入多个和单个场景
            }
        }
        else
        {
            foreach (string scenesName in scenesNames)
            {
                SceneManager.LoadScene(scenesName, loadSceneMode);//载入多个和单个场景
            }
        }

    }

}
