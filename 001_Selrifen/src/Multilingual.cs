/*
 * At Start, sets the sibling Text component to the entry for the serialized key, in the serialized
 * language rather than the client setting. Only CN and EN are handled; other languages, an unknown
 * key or a missing Text leave the text unchanged.
 */
using RalsaRa;
using UnityEngine;
using UnityEngine.UI;

public class Multilingual : MonoBehaviour
{
	private Text text;

	[SerializeField]
	private string key;

	[SerializeField]
	private LanguageEnum language;

	private void Start()
	{
		this.text = base.GetComponent<Text>();
		if (this.text != null)
		{
			LanguageEntry languageEntryByKey = LanguageTool.GetLanguageEntryByKey(this.key);
			if (languageEntryByKey != null)
			{
				switch (this.language)
				{
				case LanguageEnum.Language_CN:
					this.text.text = languageEntryByKey.CN;
					break;
				case LanguageEnum.Language_EN:
					this.text.text = languageEntryByKey.EN;
					break;
				}
			}
		}
	}
}
