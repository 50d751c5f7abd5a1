using System.Collections.Generic;

/// <summary>
/// 敏感词树的节点
/// </summary>
public class WordNode
{
    public char character;
    public int level;
    public bool isWordEnd;
    public List<WordNode> m_nextNodes = new List<WordNode>();

    public WordNode(char character, int level)
    {
        this.character = character;
        this.level = level;
    }
}
