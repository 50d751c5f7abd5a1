using Selrifen.UpdateForm.Center;
using UnityEngine;
using UnityEngine.UI;

namespace Selrifen.UpdateForm.Form
{
    /// <summary>
    /// The update screen's message box, the "UIMsgBoxForm" child of the update root: a message and an ok
    /// button, plus a cancel button when a cancel caption is given. A click hides the box and runs its callback.
    /// </summary>
    public class UIMsgBoxForm : MonoBehaviour
    {
        private EventDelegate.Callback _okCallback;
        private EventDelegate.Callback _cancelCallback;

        public static void Open(string msg, string okText, string cancelText, EventDelegate.Callback okCallback, EventDelegate.Callback cancelCallback)
        {
            Transform trans = GameObject.Find("[UpdateRoot]").transform.Find("UIMsgBoxForm");
            UIMsgBoxForm form = SUGUITools.AddMissingComponent<UIMsgBoxForm>(trans.gameObject);
            form._okCallback = okCallback;
            form._cancelCallback = cancelCallback;
            trans.Find("MsgLabel").GetComponent<Text>().text = msg;
            trans.Find("OkBtn/Label").GetComponent<Text>().text = okText;
            trans.Find("NoBtn/Label").GetComponent<Text>().text = cancelText;
            trans.Find("NoBtn").gameObject.SetActive(!string.IsNullOrEmpty(cancelText));
            trans.gameObject.SetActive(true);
        }

        private void Awake()
        {
            transform.Find("OkBtn").GetComponent<Button>().onClick.AddListener(() => Close(_okCallback));
            transform.Find("NoBtn").GetComponent<Button>().onClick.AddListener(() => Close(_cancelCallback));
        }

        private void Close(EventDelegate.Callback callback)
        {
            gameObject.SetActive(false);
            if (callback != null)
            {
                callback();
            }
        }
    }
}
