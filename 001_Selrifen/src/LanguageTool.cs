/*
 * Looks up localized text by string key in a dictionary that LoadingLanguage fills, reading the
 * CN, EN, FR, DE or RU column for ClientSetting.Language or for a language the caller passes. When
 * the table is not loaded, the key is absent or the chosen column is empty, a lookup returns the
 * key itself. string.Format runs only when arguments are given. Mail text comes from
 * SrcFactory.t_emailUIContainer instead of the dictionary, and parseLanguage reads a separate JSON
 * form of language-name/value pairs.
 */
using System;
using System.Collections.Generic;
using RalsaRa;
using SimpleJSON;
using UnityEngine;

public class LanguageTool
{
	/// <summary>
	/// parseLanguage indexes this by (int)ClientSetting.Language, so slot 0 is empty and slots 1–5
	/// line up with the values Launcher stores under "systemLanguage": 1 Chinese, 2 English, 3
	/// French, 4 German, 5 Russian.
	/// </summary>
	public static string[] LanguageName = new string[]
	{
		string.Empty,
		"chinese",
		"english",
		"french",
		"german",
		"russian"
	};

	/// <summary>
	/// Stays null until LoadingLanguage runs; the text lookups log and return the key while it is
	/// null.
	/// </summary>
	private static Dictionary<string, LanguageEntry> LanguageEntries = null;

	/// <summary>
	/// Example: with the current column "Level {0}" and args (5), this returns "Level 5"; an
	/// unknown key "abc" returns "abc".
	/// </summary>
	public static string GetTextByKey(string key, params object[] args)
	{
		try
		{
			if (string.IsNullOrEmpty(key))
			{
				return string.Empty;
			}
			string text = string.Empty;
			if (LanguageTool.LanguageEntries == null)
			{
				Debug.Log("多语言加载失败");
				return key;
			}
			// A missing key, or a language value outside the five cases, leaves text empty, so the
			// check below returns the key.
			if (LanguageTool.LanguageEntries.ContainsKey(key))
			{
				switch (ClientSetting.Language)
				{
				case LanguageEnum.Language_CN:
					text = LanguageTool.LanguageEntries[key].CN;
					break;
				case LanguageEnum.Language_EN:
					text = LanguageTool.LanguageEntries[key].EN;
					break;
				case LanguageEnum.Language_FR:
					text = LanguageTool.LanguageEntries[key].FR;
					break;
				case LanguageEnum.Language_DE:
					text = LanguageTool.LanguageEntries[key].DE;
					break;
				case LanguageEnum.Language_RU:
					text = LanguageTool.LanguageEntries[key].RU;
					break;
				}
			}
			if (string.IsNullOrEmpty(text))
			{
				return key;
			}
			// Without arguments the text is returned as is, so braces in it are not parsed as
			// format items.
			if (args != null && args.Length > 0)
			{
				return string.Format(text, args);
			}
			return text;
		}
		catch (Exception)
		{
			// Reached when a step above throws, such as string.Format meeting "{1}" with only one
			// argument; after logging, the method returns the key.
			Debug.LogErrorFormat("{1}中KEY[{0}]有错 {2}", new object[]
			{
				key,
				ClientSetting.Language,
				LanguageTool.LanguageEntries[key].CN
			});
		}
		return key;
	}

	/// <summary>
	/// Same lookup as the overload above, but the column follows lanuageType, so an entry can be
	/// read in a language other than the client's. The error log still reports
	/// ClientSetting.Language.
	/// </summary>
	public static string GetTextByKey(string key, LanguageEnum lanuageType, params object[] args)
	{
		try
		{
			if (string.IsNullOrEmpty(key))
			{
				return string.Empty;
			}
			string text = string.Empty;
			if (LanguageTool.LanguageEntries == null)
			{
				Debug.Log("多语言加载失败");
				return key;
			}
			if (LanguageTool.LanguageEntries.ContainsKey(key))
			{
				switch (lanuageType)
				{
				case LanguageEnum.Language_CN:
					text = LanguageTool.LanguageEntries[key].CN;
					break;
				case LanguageEnum.Language_EN:
					text = LanguageTool.LanguageEntries[key].EN;
					break;
				case LanguageEnum.Language_FR:
					text = LanguageTool.LanguageEntries[key].FR;
					break;
				case LanguageEnum.Language_DE:
					text = LanguageTool.LanguageEntries[key].DE;
					break;
				case LanguageEnum.Language_RU:
					text = LanguageTool.LanguageEntries[key].RU;
					break;
				}
			}
			if (string.IsNullOrEmpty(text))
			{
				return key;
			}
			if (args != null && args.Length > 0)
			{
				return string.Format(text, args);
			}
			return text;
		}
		catch (Exception)
		{
			Debug.LogErrorFormat("{1}中KEY[{0}]有错 {2}", new object[]
			{
				key,
				ClientSetting.Language,
				LanguageTool.LanguageEntries[key].CN
			});
		}
		return key;
	}

	public static string GetMailTextByKey(string key, params object[] args)
	{
		try
		{
			if (string.IsNullOrEmpty(key))
			{
				return string.Empty;
			}
			string text = string.Empty;
			T_emailUIBean bean = SrcFactory.t_emailUIContainer.GetBean(key);
			// No bean for the key counts as a load failure and returns the key.
			if (bean == null)
			{
				Debug.Log("多语言加载失败");
				return key;
			}
			switch (ClientSetting.Language)
			{
			case LanguageEnum.Language_CN:
				text = bean.Cn;
				break;
			case LanguageEnum.Language_EN:
				text = bean.En;
				break;
			case LanguageEnum.Language_FR:
				text = bean.Fr;
				break;
			case LanguageEnum.Language_DE:
				text = bean.De;
				break;
			case LanguageEnum.Language_RU:
				text = bean.Ru;
				break;
			}
			if (string.IsNullOrEmpty(text))
			{
				return key;
			}
			if (args != null && args.Length > 0)
			{
				return string.Format(text, args);
			}
			return text;
		}
		catch (Exception)
		{
			Debug.LogErrorFormat("EMailUI{1}中KEY[{0}]有错 {2}", new object[]
			{
				key,
				ClientSetting.Language,
				(LanguageTool.LanguageEntries != null && key != null && LanguageTool.LanguageEntries.ContainsKey(key)) ? LanguageTool.LanguageEntries[key].CN : string.Empty
			});
		}
		return key;
	}

	/// <summary>
	/// Returns the whole entry, or null for an unknown key. LoadingLanguage must have run first,
	/// because the dictionary is used directly here.
	/// </summary>
	public static LanguageEntry GetLanguageEntryByKey(string key)
	{
		if (LanguageTool.LanguageEntries.ContainsKey(key))
		{
			return LanguageTool.LanguageEntries[key];
		}
		return null;
	}

	/// <summary>
	/// Each call replaces the table with a new one. With duplicate keys the first entry in
	/// language.Entries is kept and later ones are skipped.
	/// </summary>
	public static void LoadingLanguage(Language language)
	{
		LanguageTool.LanguageEntries = new Dictionary<string, LanguageEntry>();
		int i = 0;
		int count = language.Entries.Length;
		while (i < count)
		{
			if (!LanguageTool.LanguageEntries.ContainsKey(language.Entries[i].Key))
			{
				LanguageTool.LanguageEntries.Add(language.Entries[i].Key, language.Entries[i]);
			}
			i++;
		}
	}

	/// <summary>
	/// Returns false both when no table is loaded and when the key is missing.
	/// </summary>
	public static bool isHaveKey(string key)
	{
		if (LanguageTool.LanguageEntries == null)
		{
			Debug.Log("多语言加载失败");
			return false;
		}
		return LanguageTool.LanguageEntries.ContainsKey(key);
	}

	/// <summary>
	/// Expects a JSON array of pairs such as [["english","Hi"],["french","Salut"]]. With French
	/// current it returns "Salut". If no pair matches the current language it returns the English
	/// value, and if there is no English pair either it returns empty. Literal "\n" sequences
	/// become newlines, and a failed parse returns the input.
	/// </summary>
	public static string parseLanguage(string text)
	{
		string fallback = string.Empty;
		try
		{
			// A Language value outside 0–5 throws here, and the catch returns the input text.
			string current = LanguageTool.LanguageName[(int)ClientSetting.Language];
			JSONNode json = JSON.Parse(text);
			if (json == null)
			{
				return text;
			}
			for (int i = 0; i < json.Count; i++)
			{
				JSONNode entry = json[i];
				// The English value is kept on every pass as the fallback. The loop returns at the
				// first pair that names the current language.
				if (entry[0].Value == "english")
				{
					fallback = entry[1].Value;
				}
				if (entry[0].Value == current)
				{
					string value = entry[1].Value;
					value = value.Replace("\\n", "\n");
					return value;
				}
			}
			fallback = fallback.Replace("\\n", "\n");
		}
		catch (Exception)
		{
			FLogger.LogError(" parseLanguage :: " + text);
			return text;
		}
		return fallback;
	}
}
