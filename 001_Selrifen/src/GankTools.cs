/*
 * Static helpers for checking user text against a word table and character rules, timing against
 * the fixed UTC epoch stday, rating changes after a match, and random picks. 敏感词库 is filled by
 * 加载敏感字库 and read by 检测是否含有敏感字符, so checks made before loading always return false.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public static class GankTools
{
	public static 结果 加载敏感字库(string TxtPath)
	{
		if (!File.Exists(TxtPath))
		{
			return 结果.失败;
		}
		using (StreamReader streamReader = new StreamReader(TxtPath, Encoding.UTF8))
		{
			string text = streamReader.ReadToEnd();
			// Splits on '\n' and trims a trailing '\r', so both LF and CRLF files load. Blank
			// lines are skipped, and each word is filed under its first character. Calling again
			// appends to the existing lists.
			string[] array = text.Split(new char[] { '\n' });
			string[] array2 = array;
			foreach (string text2 in array2)
			{
				string text3 = text2.TrimEnd(new char[] { '\r' });
				if (string.IsNullOrEmpty(text3))
				{
					continue;
				}
				char key = text3[0];
				if (敏感词库.ContainsKey(key))
				{
					敏感词库[key].Add(text3);
				}
				else
				{
					敏感词库.Add(key, new List<string>());
					敏感词库[key].Add(text3);
				}
			}
		}
		return 结果.成功;
	}

	public static bool 检测是否含有敏感字符(string 检查词)
	{
		// At each position, only words starting with that character are compared. For text "abcd"
		// and word "bc", position 1 matches.
		for (int i = 0; i < 检查词.Length; i++)
		{
			char key = 检查词[i];
			if (!敏感词库.ContainsKey(key))
			{
				continue;
			}
			foreach (string item in 敏感词库[key])
			{
				if (i + item.Length > 检查词.Length)
				{
					continue;
				}
				if (检测是否和敏感词相同(检查词, i, item))
				{
					return true;
				}
			}
		}
		return false;
	}

	private static bool 检测是否和敏感词相同(string 检查词, int i, string 敏感词)
	{
		for (int j = 0; j < 敏感词.Length; j++)
		{
			if (检查词[i + j] != 敏感词[j])
			{
				return false;
			}
		}
		return true;
	}

	public static int 计算字符串显示长度(string 检查词)
	{
		// Text longer than 32 characters returns 32 without counting. Otherwise characters below
		// U+0100 count 1 and others count 2, so two Latin letters plus two CJK characters give 6.
		if (检查词.Length > 32)
		{
			return 32;
		}
		int num = 0;
		string text = 检查词;
		for (int i = 0; i < text.Length; i = i + 1)
		{
			char c = text[i];
			if (c < '\u0100')
			{
				num++;
			}
			else
			{
				num = num + 2;
			}
		}
		return num;
	}

	public static bool 检查是否含有系统字符(string 检查词, out string ex)
	{
		string text = 检查词;
		for (int i = 0; i < text.Length; i = i + 1)
		{
			char c = text[i];
			// Reports the first character below U+0100 that is neither a letter nor a digit, such
			// as a space or an underscore.
			if (c < '\u0100' && !char.IsLetterOrDigit(c))
			{
				ex = c.ToString();
				return true;
			}
		}
		ex = string.Empty;
		return false;
	}

	public static bool 检查字符串合法性(string 名称, int 长度限制)
	{
		if (string.IsNullOrEmpty(名称))
		{
			return false;
		}
		if (名称.Length > 长度限制)
		{
			return false;
		}
		string text = 名称;
		for (int i = 0; i < text.Length; i = i + 1)
		{
			char c = text[i];
			if (c < '\u0100' && !char.IsLetterOrDigit(c))
			{
				return false;
			}
		}
		return true;
	}

	public static bool 检查邮件地址是否合法(string email)
	{
		if (string.IsNullOrEmpty(email) || email.Length > 32)
		{
			return false;
		}
		email = email.Trim();
		return emailRegex.IsMatch(email);
	}

	/// <summary>
	/// Returns 0 on success. A bad account returns the code from 验证账号字符串 (1 or 4), a password
	/// outside 6 to 16 characters returns 2, and a given pw2 that differs returns 8. The email does
	/// not change the result.
	/// </summary>
	public static int 本地注册验证过程(string acc, string pw, string email, string pw2 = null)
	{
		int num = 验证账号字符串(acc);
		if (num != 0)
		{
			return num;
		}
		if (string.IsNullOrEmpty(pw) || pw.Length > 16 || pw.Length < 6)
		{
			return 2;
		}
		if (pw2 != null && pw2 != pw)
		{
			return 8;
		}
		if (string.IsNullOrEmpty(email))
		{
			return 0;
		}
		return 0;
	}

	public static int 获取天数()
	{
		return (int)(DateTime.UtcNow - stday).TotalDays;
	}

	public static int 获取小时数()
	{
		return (int)(DateTime.UtcNow - stday).TotalHours;
	}

	public static TimeSpan 计算到下次间隔时间(double 间隔)
	{
		// Counts whole intervals since stday and returns the time left to the next boundary. With
		// 间隔 4 and 9.5 hours elapsed, 2 intervals have passed, the next boundary is at 12 hours,
		// and the result is 2.5 hours.
		int num = (int)((DateTime.UtcNow - stday).TotalHours / 间隔) + 1;
		return TimeSpan.FromHours(num * 间隔) - (DateTime.UtcNow - stday);
	}

	public static int 验证账号字符串(string acc)
	{
		if (string.IsNullOrEmpty(acc) || acc.Length < 4 || acc.Length > 16)
		{
			return 1;
		}
		string text = acc;
		for (int i = 0; i < text.Length; i = i + 1)
		{
			char c = text[i];
			// Accepts only letters and digits up to U+0080 and returns 4 for anything else, such
			// as CJK letters or punctuation.
			if (c > '\u0080' || !char.IsLetterOrDigit(c))
			{
				return 4;
			}
		}
		return 0;
	}

	public static int 比赛结果后计算分数(int 自身分数, int 对手分数, bool 是获胜, int 自身参赛次数)
	{
		int num = 对手分数 - 自身分数;
		// Expected win chance from the score gap: equal scores give 0.5, and an opponent 400
		// points higher gives about 0.09.
		double num2 = 1.0 / (1.0 + Math.Pow(10.0, num / 400.0));
		int num3 = 40;
		// A loss above 1200 raises the base factor of 40 by a tenth of the excess. At 1400 the
		// factor is 60, so an even loss costs 30.
		if (!是获胜 && 自身分数 > 1200)
		{
			num3 += (自身分数 - 1200) / 10;
		}
		double num4 = (double)num3 * ((是获胜 ? 1.0 : 0.0) - num2);
		if (是获胜)
		{
			if (自身分数 < 500)
			{
				// Winners below 500 gain up to 75% more. At 300, an even win of 20 becomes 35.
				double num5 = Math.Min(0.75, (500.0 - (double)自身分数) / 100.0);
				num4 *= 1.0 + num5;
			}
		}
		else if ((double)自身分数 + num4 < 0.0)
		{
			// Clamps a loss so the score never drops below zero. A score of 10 losing 20 returns
			// -10.
			return -自身分数;
		}
		return (int)Math.Round(num4);
	}

	public static T GetRandomOne<T>(List<T> list)
	{
		if (list.Count == 0)
		{
			throw new Exception("GetRandomOne时集合并未包含任何元素");
		}
		// RD is locked because System.Random is not thread-safe. Empty inputs throw instead of
		// returning a default.
		lock (RD)
		{
			return list[RD.Next(list.Count)];
		}
	}

	public static T GetRandomOne<T>(T[] list)
	{
		if (list.Length == 0)
		{
			throw new Exception("GetRandomOne时集合并未包含任何元素");
		}
		lock (RD)
		{
			return list[RD.Next(list.Length)];
		}
	}

	public static T TakeRandomOne<T>(List<T> list)
	{
		T randomOne = GetRandomOne(list);
		// Remove deletes the first element equal to the pick, which with duplicate values may be
		// an earlier copy.
		list.Remove(randomOne);
		return randomOne;
	}

	private static Dictionary<char, List<string>> 敏感词库 = new Dictionary<char, List<string>>();

	public static Random RD = new Random();

	private static string pattern = "^([0-9a-zA-Z]([-.\\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\\w]*[0-9a-zA-Z]\\.)+[a-zA-Z]{2,9})$";

	private static Regex emailRegex = new Regex(pattern);

	private static readonly DateTime stday = new DateTime(2017, 1, 1, 0, 0, 0, DateTimeKind.Utc);
}
