/*
 * At Start, enables Icon_CN only when the client language is Language_CN, and Icon_EN for every
 * other language. Both fields must be assigned.
 */
using RalsaRa;
using UnityEngine;
using UnityEngine.UI;

public class SpriteChange : MonoBehaviour
{
	public Image Icon_CN;

	public Image Icon_EN;

	private void Start()
	{
		LanguageEnum language = ClientSetting.Language;
		if (language != LanguageEnum.Language_CN)
		{
			this.Icon_CN.enabled = false;
			this.Icon_EN.enabled = true;
		}
		else
		{
			this.Icon_CN.enabled = true;
			this.Icon_EN.enabled = false;
		}
	}
}
