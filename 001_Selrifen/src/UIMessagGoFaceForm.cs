/*
 * Dialog that shows a message with a Go button and a cancel button. ShowAward rewires Go each time
 * to run the given action and then close, and cancel only closes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIMessagGoFaceForm : MonoBehaviour {

    [SerializeField]
    private Button GoBtn;


    [SerializeField]
    public Button cancelBtn;

    [SerializeField]
    private Text title;

    [SerializeField]
    public Text message;

    private void Start()
    {
        this.cancelBtn.onClick.AddListener(this.CloseBox);
    }

    public void ShowAward(string infoStr, UnityAction goEvent)
    {
        // Removing listeners first keeps repeat calls from stacking actions. goEvent runs before
        // CloseBox because of the add order.
        this.GoBtn.onClick.RemoveAllListeners();
        this.GoBtn.onClick.AddListener(goEvent);
        this.GoBtn.onClick.AddListener(this.CloseBox);
        this.message.text = infoStr;
    }

    public void CloseBox()
    {
        base.gameObject.SetActive(false);
    }
}
