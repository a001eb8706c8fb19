using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Xml;

namespace Norrano.MultiLanguage
{
    /// <summary>
    /// A language file, Languages/code/file name beside the program, held as an XmlDataProvider in
    /// an element's resources. Its nodes are the paths of the texts, e.g. SSDDashboard/Summary/Good.
    /// </summary>
    public class MultiLanguageResource
    {
        private readonly FrameworkElement m_element;
        private readonly string m_resourceKey;
        private readonly string m_fileName;

        public MultiLanguageResource(FrameworkElement element, string resourceKey, string fileName)
        {
            m_element = element;
            m_resourceKey = resourceKey;
            m_fileName = fileName;
        }

        /// <summary>
        /// Loads the language's file into the element's resources; a file already loaded is kept
        /// unless bReplace is set. Without a file for the language, as for English, the resource is
        /// removed, so the texts are English, and the result is false.
        /// </summary>
        public bool LoadResource(string languageCode, bool bReplace)
        {
            string languageFilePath = Path.Combine(MultiLanguagePath.LanguagesDirectoryPath, languageCode, m_fileName);
            XmlDocument languageDocument = new XmlDocument();

            if (!bReplace && m_element.Resources.Contains(m_resourceKey))
            {
                return true;
            }

            m_element.Resources.Remove(m_resourceKey);
            if (!File.Exists(languageFilePath))
            {
                return false;
            }

            languageDocument.Load(languageFilePath);
            m_element.Resources[m_resourceKey] = new XmlDataProvider() { IsAsynchronous = false, Document = languageDocument };
            return true;
        }

        /// <summary>
        /// The text at the node path, found in the resources of the element or its ancestors; empty
        /// when no language is loaded or the node is missing.
        /// </summary>
        public void GetString(string textNodeName, out string displayText)
        {
            XmlDataProvider languageProvider = m_element.TryFindResource(m_resourceKey) as XmlDataProvider;
            XmlNode textNode = null;

            if (languageProvider != null && languageProvider.Document != null)
            {
                textNode = languageProvider.Document.DocumentElement.SelectSingleNode(textNodeName);
            }

            displayText = (textNode != null) ? textNode.InnerText : string.Empty;
        }

        public void GetString(MessageType messageType, string textNodeName, out string displayText)
        {
            GetString(string.Format("{0}/{1}", messageType, textNodeName), out displayText);
        }
    }
}
