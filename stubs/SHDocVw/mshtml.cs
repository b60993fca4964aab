// Stand-in for the parts of Internet Explorer's document model (mshtml) that the program calls,
// over a page parsed by HtmlAgilityPack. Each value set is written to standard output.
using System;
using System.Net;
using HtmlAgilityPack;

namespace mshtml
{
    public interface IHTMLElement
    {
        string tagName { get; }
        object getAttribute(string strAttributeName, int lFlags);
        void setAttribute(string strAttributeName, object AttributeValue, int lFlags);
    }

    public class HTMLDocument
    {
        private readonly HtmlDocument page;

        public HTMLDocument(HtmlDocument page)
        {
            this.page = page;
        }

        public IHTMLElement getElementById(string v)
        {
            HtmlNode node = page.GetElementbyId(v);
            return node == null ? null : new HTMLElement(node);
        }
    }

    internal class HTMLElement : IHTMLElement
    {
        private readonly HtmlNode node;

        public HTMLElement(HtmlNode node)
        {
            this.node = node;
        }

        public string tagName
        {
            get { return node.Name.ToUpperInvariant(); }
        }

        /// <summary>
        /// lFlags is ignored in this stub; in mshtml its bits choose case-sensitive name matching
        /// and the form the value is returned in.
        /// </summary>
        public object getAttribute(string strAttributeName, int lFlags)
        {
            // "type" answers as the DOM's type property does.
            if (strAttributeName == "type")
            {
                switch (node.Name)
                {
                    case "input":
                        return node.GetAttributeValue("type", "text").ToLowerInvariant();
                    case "textarea":
                        return "textarea";
                    case "select":
                        return node.Attributes["multiple"] != null ? "select-multiple" : "select-one";
                }
            }
            HtmlAttribute attribute = node.Attributes[strAttributeName];
            return attribute == null ? null : WebUtility.HtmlDecode(attribute.Value);
        }

        /// <summary>
        /// lFlags is ignored here as well; in mshtml it chooses whether the attribute name is
        /// matched case-sensitively.
        /// </summary>
        public void setAttribute(string strAttributeName, object AttributeValue, int lFlags)
        {
            string value = Convert.ToString(AttributeValue);
            if (strAttributeName == "value" && node.Name == "textarea")
            {
                node.InnerHtml = WebUtility.HtmlEncode(value);
            }
            else if (strAttributeName == "value" && node.Name == "select")
            {
                foreach (HtmlNode option in node.Descendants("option"))
                {
                    option.Attributes.Remove("selected");
                    if (option.GetAttributeValue("value", "") == value)
                    {
                        option.SetAttributeValue("selected", "selected");
                    }
                }
            }
            else
            {
                node.SetAttributeValue(strAttributeName, value);
            }
            Console.WriteLine("  " + node.Id + " " + strAttributeName + " = " + value);
        }
    }
}
