/*
 * Loads an XML string table from the application base directory when constructed, and looks up
 * entries by id with an XPath query on STRING elements under STRINGIDS. GetString returns the
 * element's text, and GetLinkString also copies optional linkstart, linklength and url attributes
 * into a LinkString. When the file is missing, the document stays empty, so lookups return an
 * empty string or null. Load errors are only logged.
 */
using System;
using System.IO;
using System.Xml;

namespace Utilities
{
    /// <summary>
    /// Attributes absent from the XML leave LinkStart and LinkLength at 0 and linkUrl null.
    /// </summary>
    public class LinkString
    {
        public string StringValue { get; set; }
        public int LinkStart { get; set; }
        public int LinkLength { get; set; }
        public string linkUrl { get; set; }

        public LinkString()
        {
        }
    }

    public class Strings
    {
        private XmlDocument m_Strings;

        private string m_stringsFile = "strings.xml";
        public Strings()
        {
            Init();
        }

        public Strings(string stringsFile)
        {
            m_stringsFile = stringsFile;
            Init();
        }

        /// <summary>
        /// The id is placed inside single quotes in the XPath expression. An id containing an
        /// apostrophe makes the query invalid, which is logged and returns null. Only the first
        /// matching element is used.
        /// </summary>
        private XmlNode GetNode(string id)
        {
            XmlNode node = null;
            string strNode = string.Empty;
            strNode = "/STRINGIDS/STRING[@id='" + id + "']";

            try
            {
                node = m_Strings.SelectSingleNode(strNode);
            }
            catch (Exception ex)
            {
                log.Error("Strings: " + ex.ToString());
            }
            return node;
        }

        public string GetString(string id)
        {
            XmlNode node = GetNode(id);
            string str = string.Empty;
            // A missing id and an element with empty text both return an empty string.
            if (node != null)
                str = node.InnerText;
            return str;
        }

        /// <summary>
        /// Returns null only when the id is not found; a found element always yields an object,
        /// even without link attributes.
        /// </summary>
        public LinkString GetLinkString(string id)
        {
            XmlNode node = GetNode(id);
            LinkString str = null;

            try
            {
                if (node != null)
                {
                    str = new LinkString();
                    str.StringValue = node.InnerText;
                    foreach (XmlAttribute attribute in node.Attributes)
                    {
                        if (attribute.Name.Equals("linkstart"))
                        {
                            int value = 0;
                            // TryParse sets the value to 0 on failure, so non-numeric attribute
                            // text becomes 0.
                            int.TryParse(attribute.Value.ToString(), out value);
                            str.LinkStart = value;
                        }
                        else if (attribute.Name.Equals("linklength"))
                        {
                            int value = 0;
                            int.TryParse(attribute.Value.ToString(), out value);
                            str.LinkLength = value;
                        }
                        else if (attribute.Name.Equals("url"))
                        {
                            str.linkUrl = attribute.Value.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("String: " + ex.ToString());
            }

            return str;
        }

        private void Init()
        {
            try
            {
                m_Strings = new XmlDocument();
                m_Strings.XmlResolver = null;
                // The file is looked up relative to the application base directory, not the
                // current working directory.
                string stringFile = AppDomain.CurrentDomain.BaseDirectory + @"\" + m_stringsFile;
                if (File.Exists(stringFile))
                {
                    m_Strings.Load(stringFile);
                }
                else
                {
                    log.Info("Loading Strings: Missing file " + m_stringsFile);
                }
            }
            catch (Exception ex)
            {
                log.Error("Loading Strings: " + ex.ToString());
            }
        }

        private static ILogger log = new QBFDLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
