// Replacement for TBXML, the small outside XML reader the table loaders call; no registry
// serves it. It holds only the members the loaders use and hands the parsing to System.Xml.
using System.Xml;

/// <summary>
/// 解析一份XML文本，按元素名和兄弟节点遍历
/// </summary>
/********************************************/
public class TBXML
{
    /// <summary>
    /// 一个元素；nextSibling为同层的下一个元素，跳过文本和注释
    /// </summary>
    /********************************************/
    public class TBXMLElement
    {
        internal XmlElement m_element;

        public TBXMLElement nextSibling
        {
            get
            {
                XmlNode node = m_element.NextSibling;
                while (node != null && !(node is XmlElement))
                {
                    node = node.NextSibling;
                }
                return Wrap(node as XmlElement);
            }
        }

        /********************************************/
        internal static TBXMLElement Wrap(XmlElement element)
        {
            return element == null ? null : new TBXMLElement { m_element = element };
        }
    }

    #region vars
    private XmlDocument m_document = new XmlDocument();
    #endregion

    #region functions
    /********************************************/
    public TBXML(string data)
    {
        m_document.LoadXml(data);
    }

    /********************************************/
    public TBXMLElement GetRootXMLElement()
    {
        return TBXMLElement.Wrap(m_document.DocumentElement);
    }

    /// <summary>
    /// 父元素下第一个该名字的子元素，没有则为null
    /// </summary>
    /********************************************/
    public TBXMLElement childElement(string name, TBXMLElement parent)
    {
        return parent == null ? null : TBXMLElement.Wrap(parent.m_element[name]);
    }

    /// <summary>
    /// 元素的文本；元素为null时返回null
    /// </summary>
    /********************************************/
    public string textForElement(TBXMLElement element)
    {
        return element == null ? null : element.m_element.InnerText;
    }

    /// <summary>
    /// 属性的值；没有该属性时返回null
    /// </summary>
    /********************************************/
    public string valueOfAttributeForElement(string name, TBXMLElement element)
    {
        XmlAttribute attribute = element == null ? null : element.m_element.GetAttributeNode(name);
        return attribute == null ? null : attribute.Value;
    }

    /********************************************/
    public string elementName(TBXMLElement element)
    {
        return element.m_element.Name;
    }
    #endregion
}
