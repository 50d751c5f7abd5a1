/*
 * Keeps a small price header showing diamonds, gold and dust in sync with the player's balances.
 * It finds its text fields by child path in Awake, fills them once, and updates them on every
 * UICurrency_Refresh event until the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIPrieceForm : MonoBehaviour {
	
	private Text m_DiamondNum;
	private Text m_GoldNum;
	private Text m_FenchenNum;

	void Awake( ) {
		// Child paths are fixed, so renaming these child objects in the prefab breaks the lookup.
		this.m_DiamondNum = transform.Find( "Diamond/DiamondNum" ).GetComponent<Text>();
		this.m_GoldNum = transform.Find( "Gold/GoldNum" ).GetComponent<Text>();
        this.m_FenchenNum = transform.Find("Dust/FenchenNum").GetComponent<Text>();
        // Paired with the unregister in OnDestroy, so a destroyed header stops receiving currency
        // refresh events.
        Singleton<EventManager>.Instance.RegisterEventHandle(UIEventDefine.UICurrency_Refresh, Refresh);
        Refresh();
	}

	// Use this for initialization
	void Start( ) {
        
	}
	
	// Update is called once per frame
	void Update( ) {
		
	}

    void Refresh()
    {
        this.m_DiamondNum.text = Player.PlayerData.Diamonds.ToString();
        this.m_GoldNum.text = Player.PlayerData.Gold.ToString();
        this.m_FenchenNum.text = Player.PlayerData.Dust.ToString();
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEventHandle(UIEventDefine.UICurrency_Refresh,Refresh);
    }
}
