/*
 * A MonoBehaviour that receives result strings and forwards each one unchanged to the matching
 * parser on the shared SelrifenSDK instance.
 */
using UnityEngine;

namespace Selrifen.SelrifenSDK
{
    public class SelrifenSDKCallBack : MonoBehaviour
    {

        public void Callback(string result)
        {
            SelrifenSDK.Instance.Callback(result);
        }

        public void CallbackByCallFunction(string result)
        {
            Debug.Log("收到自定义回调  " + result);
            SelrifenSDK.Instance.CallbackByCallFunction(result);
        }
    }
}
