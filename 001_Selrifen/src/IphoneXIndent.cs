/*
 * Stores the starting local x and screen orientation on Awake, and calls CheckOffset at Start and
 * whenever Update sees Screen.orientation change, updating the stored orientation first.
 */
using UnityEngine;

public class IphoneXIndent : MonoBehaviour
{
    private const int IPHONE_X_WIDTH = 2436;
    private const int INDENT_SIZE = 66;

    private float oriX;
    private ScreenOrientation oriOrientation;

    [SerializeField]
    private UILocations _uiLocation;

    void Awake()
    {
        oriX = this.transform.localPosition.x;
        oriOrientation = Screen.orientation;
    }

    void Start()
    {
        Debug.Log("iphoneX check oritations at start!");
        CheckOffset();
    }

    void CheckOffset()
    {
    }

    void Update()
    {
        if (Screen.orientation != oriOrientation)
        {
            Debug.Log("iphonex, checked oritation changed!");
            oriOrientation = Screen.orientation;
            CheckOffset();
        }
    }
}
