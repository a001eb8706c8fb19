/*
 * Looks up one localized string by node path from the language XML file through a data provider
 * resource of the given window, and returns an empty string for a blank node path or when the
 * lookup throws any exception.
 */
using System.Windows;
using Norrano.MultiLanguage;

namespace SSDDashboard.Utilities
{
    internal static class MultiLanguageFinder
    {
        private const string STR_LANGUAGE_FILE_NAME = "SSDDashboard.xml";
        private const string STR_XML_DATA_PROVIDER_RESOURCE_KEY = "languageXmlDataProvider";

        public static void Read(FrameworkElement currentWindow, string textNodeName, out string pDisplayText)
        {
            if (string.IsNullOrEmpty(textNodeName) == true || string.IsNullOrWhiteSpace(textNodeName) == true)
            {
                pDisplayText = string.Empty;
                return;
            }

            pDisplayText = string.Empty;

            try
            {
                // A new resource object is built on every call, so nothing is cached between
                // lookups.
                new MultiLanguageResource(currentWindow, STR_XML_DATA_PROVIDER_RESOURCE_KEY, STR_LANGUAGE_FILE_NAME).GetString(
                    textNodeName, out pDisplayText);
            }
            catch
            {
                pDisplayText = string.Empty;
            }
        }
    }
}
