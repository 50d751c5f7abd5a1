using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Common
{
    /// <summary>
    /// XML settings read by dotted paths: PushPath("Root.SimplePool") enters &lt;Root&gt;&lt;SimplePool&gt;,
    /// Get* read a child element's text there, PopPath goes back. A missing key throws unless optional.
    /// </summary>
    public class ConfigFile
    {
        private Stack<XmlNode> m_path = new Stack<XmlNode>();

        public ConfigFile(string xmlPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlPath);
            m_path.Push(doc);
        }

        public void PushPath(string path)
        {
            XmlNode node = m_path.Peek().SelectSingleNode(path.Replace('.', '/'));
            if (node == null)
            {
                throw new KeyNotFoundException(path);
            }
            m_path.Push(node);
        }

        public void PopPath()
        {
            if (m_path.Count > 1)
            {
                m_path.Pop();
            }
        }

        public float GetFloat(string key, bool optional)
        {
            string text = GetText(key, optional);
            return text == null ? 0f : float.Parse(text, CultureInfo.InvariantCulture);
        }

        public int GetInt(string key, bool optional)
        {
            string text = GetText(key, optional);
            return text == null ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
        }

        private string GetText(string key, bool optional)
        {
            XmlNode node = m_path.Peek().SelectSingleNode(key);
            if (node == null && !optional)
            {
                throw new KeyNotFoundException(key);
            }
            return node == null ? null : node.InnerText.Trim();
        }
    }
}
