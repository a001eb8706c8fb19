using System;
using System.IO;
using System.Xml.Serialization;

namespace Norrano.Xml
{
    /// <summary>
    /// A configuration of type T kept in an XML file as XmlSerializer writes it.
    /// </summary>
    public class GenericConfigurationFile<T>
    {
        private readonly string m_filePath;

        public GenericConfigurationFile(string filePath)
        {
            m_filePath = filePath;
        }

        /// <summary>
        /// Reads the file into configuration; false, leaving configuration as it was, when the
        /// file is missing or does not hold a T.
        /// </summary>
        public bool Read(ref T configuration)
        {
            try
            {
                using (FileStream configurationFile = File.OpenRead(m_filePath))
                {
                    configuration = (T)new XmlSerializer(typeof(T)).Deserialize(configurationFile);
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is InvalidOperationException)
            {
                return false;
            }
        }
    }
}
