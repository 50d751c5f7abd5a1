/*
 * Builds a character tree of sensitive words and masks matches in text with '*'.
 * BuildTreeOfBlockInGame fills m_rootBlockInGameNode from SrcFactory.t_sensitiveWordsContainer.
 * ReplaceKeyWords and ReplaceKeyWordsEx walk that tree with growing substrings to find the longest
 * word at each start position. filter does not use the tree: it scans the word list directly and
 * allows gaps between letters.
 */
using System;

public class WordFilter
{
	/// <summary>
	/// The root has level 0 and each node's level is its depth, so a word's first character is at
	/// level 1. The scans compare node level with substring length.
	/// </summary>
	public static WordNode m_rootBlockInGameNode = new WordNode(' ', 0);

	public static WordNode m_rootBlockInNameNode = new WordNode(' ', 0);

	/// <summary>
	/// The tree is built once per process; later calls return at once.
	/// </summary>
	private static bool _hasBuild = false;

	public static void BuildTreeOfBlockInGame()
	{
		if (WordFilter._hasBuild)
		{
			return;
		}
		int i = 0;
		int count = SrcFactory.t_sensitiveWordsContainer.GetList.Count;
		while (i < count)
		{
			string sensitiveWords = SrcFactory.t_sensitiveWordsContainer.GetList[i].SensitiveWords;
			WordFilter.AddWordToTree(WordFilter.m_rootBlockInGameNode, sensitiveWords);
			i++;
		}
		WordFilter._hasBuild = true;
	}

	/// <summary>
	/// Adds a new chain under the root for the whole word and marks its last node as a word end.
	/// For example, "abc" becomes a(1)→b(2)→c(3, end). word must be non-empty.
	/// </summary>
	public static void AddWordToRoot(WordNode rootNode, string word)
	{
		WordNode first = new WordNode(word[0], 1);
		rootNode.m_nextNodes.Add(first);
		WordNode wordNode = rootNode.m_nextNodes[rootNode.m_nextNodes.Count - 1];
		int i = 1;
		int length = word.Length;
		while (i < length)
		{
			WordNode child = new WordNode(word[i], i + 1);
			wordNode.m_nextNodes.Add(child);
			wordNode = wordNode.m_nextNodes[wordNode.m_nextNodes.Count - 1];
			i++;
		}
		wordNode.isWordEnd = true;
	}

	/// <summary>
	/// Appends word as a new chain of children below node, with levels starting at node.level + 1,
	/// and marks the last node as a word end.
	/// </summary>
	public static void AddWordToNode(WordNode node, string word)
	{
		int level = node.level + 1;
		int i = 0;
		int length = word.Length;
		while (i < length)
		{
			WordNode child = new WordNode(word[i], level + i);
			node.m_nextNodes.Add(child);
			node = node.m_nextNodes[node.m_nextNodes.Count - 1];
			i++;
		}
		node.isWordEnd = true;
	}

	/// <summary>
	/// Depth-first match. It returns null if the index is past the word or the character differs.
	/// Otherwise it returns the deepest matching node down the first child that matches, or this
	/// node if no child matches. With a→b→c, both "abx" and "ab" return b (level 2), and "xy"
	/// returns null.
	/// </summary>
	public static WordNode FindEndofNode(WordNode node, string word, int wordIndex)
	{
		if (wordIndex == word.Length)
		{
			return null;
		}
		if (node.character != word[wordIndex])
		{
			return null;
		}
		bool isEnd = false;
		if (node.character == word[wordIndex])
		{
			isEnd = true;
		}
		WordNode wordNode = null;
		int i = 0;
		int count = node.m_nextNodes.Count;
		while (i < count)
		{
			wordNode = WordFilter.FindEndofNode(node.m_nextNodes[i], word, wordIndex + 1);
			if (wordNode != null)
			{
				isEnd = false;
				break;
			}
			i++;
		}
		if (isEnd)
		{
			return node;
		}
		return wordNode;
	}

	/// <summary>
	/// Extends the deepest matched prefix under each root child with the rest of the word. For
	/// example, with a→b→c, adding "abd" hangs d under b. Adding "ab" appends nothing and just
	/// marks b as a word end. If no branch matches, a new root chain is made.
	/// </summary>
	public static void AddWordToTree(WordNode rootNode, string word)
	{
		bool added = false;
		int i = 0;
		int count = rootNode.m_nextNodes.Count;
		while (i < count)
		{
			WordNode wordNode = WordFilter.FindEndofNode(rootNode.m_nextNodes[i], word, 0);
			if (wordNode != null)
			{
				WordFilter.AddWordToNode(wordNode, word.Substring(wordNode.level));
				added = true;
			}
			i++;
		}
		if (!added)
		{
			WordFilter.AddWordToRoot(rootNode, word);
		}
	}

	/// <summary>
	/// For each start, i grows while start..i lies wholly on a tree path (node level equals
	/// length), and matchEnd records the last word end reached. Characters start..matchEnd are then
	/// masked and collected into ex. For example, with "bad" in the tree, "xbady" becomes "x***y"
	/// and ex is "bad".
	/// </summary>
	public static string ReplaceKeyWords(string str, out string ex)
	{
		char[] masked = str.ToCharArray();
		string found = string.Empty;
		int start = 0;
		int i = 0;
		int matchEnd = 0;
		while (start < str.Length)
		{
			WordNode wordNode = null;
			string word = string.Empty;
			do
			{
				if (i + 1 > str.Length)
				{
					break;
				}
				word = str.Substring(start, i - start + 1);
				int j = 0;
				int count = WordFilter.m_rootBlockInGameNode.m_nextNodes.Count;
				while (j < count)
				{
					wordNode = WordFilter.FindEndofNode(WordFilter.m_rootBlockInGameNode.m_nextNodes[j], word, 0);
					if (wordNode != null)
					{
						break;
					}
					j++;
				}
				if (wordNode != null && wordNode.level == word.Length)
				{
					if (wordNode.isWordEnd)
					{
						matchEnd = i;
					}
					i++;
				}
			}
			while (wordNode != null && wordNode.level == word.Length);
			// A word longer than one character leaves matchEnd past start. A one-character case
			// lands in the else branch, where it is masked only if the last node found is a word
			// end.
			if (start != matchEnd)
			{
				for (int k = start; k < matchEnd + 1; k++)
				{
					found += masked[k].ToString();
					masked[k] = '*';
				}
				start = matchEnd + 1;
				matchEnd = start;
				i = start;
			}
			else
			{
				if (wordNode != null && wordNode.isWordEnd)
				{
					found += masked[start].ToString();
					masked[start] = '*';
				}
				start++;
				matchEnd = start;
				i = start;
			}
		}
		ex = found;
		return new string(masked);
	}

	/// <summary>
	/// Same scan as ReplaceKeyWords, but it also keeps the range of the last match. The masked text
	/// and ex are returned only if that last match has punctuation or the string start before it,
	/// and punctuation or the string end after it. Otherwise str comes back unchanged and ex is
	/// empty. For example, "x,bad." gives "x,***." with ex "bad", while "xbady" gives "xbady".
	/// </summary>
	public static string ReplaceKeyWordsEx(string str, out string ex)
	{
		char[] masked = str.ToCharArray();
		char[] original = str.ToCharArray();
		string found = string.Empty;
		int start = 0;
		int scan = 0;
		int matchEnd = 0;
		bool hasMatch = false;
		int matchFrom = 0;
		int matchTo = 0;
		while (start < str.Length)
		{
			WordNode wordNode = null;
			string word = string.Empty;
			do
			{
				if (scan + 1 > str.Length)
				{
					break;
				}
				word = str.Substring(start, scan - start + 1);
				int i = 0;
				int count = WordFilter.m_rootBlockInGameNode.m_nextNodes.Count;
				while (i < count)
				{
					wordNode = WordFilter.FindEndofNode(WordFilter.m_rootBlockInGameNode.m_nextNodes[i], word, 0);
					if (wordNode != null)
					{
						break;
					}
					i++;
				}
				if (wordNode != null && wordNode.level == word.Length)
				{
					if (wordNode.isWordEnd)
					{
						matchEnd = scan;
					}
					scan++;
				}
			}
			while (wordNode != null && wordNode.level == word.Length);
			if (start != matchEnd)
			{
				for (int j = start; j < matchEnd + 1; j++)
				{
					found += masked[j].ToString();
					masked[j] = '*';
				}
				matchFrom = start;
				matchTo = matchEnd;
				start = matchEnd + 1;
				matchEnd = start;
				scan = start;
				hasMatch = true;
			}
			else
			{
				if (wordNode != null && wordNode.isWordEnd)
				{
					matchFrom = start;
					matchTo = start;
					hasMatch = true;
					found += masked[start].ToString();
					masked[start] = '*';
				}
				start++;
				matchEnd = start;
				scan = start;
			}
		}
		ex = string.Empty;
		if (hasMatch)
		{
			// Only the last match's edges are checked, though found holds every masked character.
			if (matchFrom - 1 >= 0)
			{
				if (char.IsPunctuation(original[matchFrom - 1]))
				{
					if (matchTo + 1 >= masked.Length)
					{
						ex = found;
					}
					else if (matchTo + 1 < masked.Length && char.IsPunctuation(original[matchTo + 1]))
					{
						ex = found;
					}
				}
			}
			else if (matchTo + 1 >= masked.Length)
			{
				ex = found;
			}
			else if (matchTo + 1 < masked.Length && char.IsPunctuation(original[matchTo + 1]))
			{
				ex = found;
			}
		}
		if (ex == string.Empty)
		{
			return str;
		}
		return new string(masked);
	}

	/// <summary>
	/// For each table word, with replace_str characters removed, finds its letters in order and
	/// ignoring case. Each letter may sit at most filter_deep + 1 positions after the previous one.
	/// With the default of 1, "bad" matches "b-a-d" (indices 0, 2, 4), and that span becomes
	/// "*****". check_only returns true at the first find and leaves result_str as the trimmed
	/// input. A null container returns false.
	/// </summary>
	public static bool filter(string content, out string result_str, int filter_deep = 1, bool check_only = false, bool bTrim = false, string replace_str = "*")
	{
		string text = content;
		if (bTrim)
		{
			text = text.Trim();
		}
		result_str = text;
		if (SrcFactory.t_sensitiveWordsContainer == null)
		{
			return false;
		}
		bool replaced = false;
		int i = 0;
		int count = SrcFactory.t_sensitiveWordsContainer.GetList.Count;
		while (i < count)
		{
			string sensitiveWords = SrcFactory.t_sensitiveWordsContainer.GetList[i].SensitiveWords;
			string word = sensitiveWords.Replace(replace_str, string.Empty);
			if (word.Length != 0)
			{
				bool found = true;
				// Repeats for the same word until no occurrence is left. Replaced letters become
				// replace_str, so they are not found again.
				while (found)
				{
					int first = -1;
					int last = -1;
					for (int j = 0; j < word.Length; j++)
					{
						string letter = word.Substring(j, 1);
						if (!(letter == replace_str))
						{
							if (last + 1 >= text.Length)
							{
								found = false;
								break;
							}
							// Each search starts right after the previous letter. If a gap is too
							// wide, the word's search ends without retrying from a later first
							// letter.
							int index = text.IndexOf(letter, last + 1, StringComparison.OrdinalIgnoreCase);
							if (index == -1)
							{
								found = false;
								break;
							}
							if (j > 0)
							{
								if (index - last > filter_deep + 1)
								{
									found = false;
									break;
								}
							}
							last = index;
							if (first == -1)
							{
								first = index;
							}
						}
					}
					if (found)
					{
						if (check_only)
						{
							return true;
						}
						replaced = true;
						string head = text.Substring(0, first);
						int k = first;
						while (k <= last)
						{
							head += replace_str;
							k++;
						}
						string str = text.Substring(last + 1);
						text = head + str;
					}
				}
			}
			i++;
		}
		result_str = text;
		return replaced;
	}
}
