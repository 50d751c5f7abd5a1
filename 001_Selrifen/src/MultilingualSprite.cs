/*
 * At Start, sets the sibling Image's sprite from the entry for the serialized key. The entry's CN
 * or EN string, chosen by the serialized language, is used as a sprite name for
 * CustomResources.GetSpriteByName. Other languages, an unknown key or a missing Image leave the
 * sprite unchanged.
 */
using RalsaRa;
using UnityEngine;
using UnityEngine.UI;

public class MultilingualSprite : MonoBehaviour
{
	[SerializeField]
	private string key;

	[SerializeField]
	private LanguageEnum language;

	private void Start()
	{
		Image component = base.GetComponent<Image>();
		if (component != null)
		{
			LanguageEntry languageEntryByKey = LanguageTool.GetLanguageEntryByKey(this.key);
			if (languageEntryByKey != null)
			{
				switch (this.language)
				{
				case LanguageEnum.Language_CN:
					component.sprite = CustomResources.GetSpriteByName(languageEntryByKey.CN);
					break;
				case LanguageEnum.Language_EN:
					component.sprite = CustomResources.GetSpriteByName(languageEntryByKey.EN);
					break;
				}
			}
		}
	}

	private void Update()
	{
	}
}
