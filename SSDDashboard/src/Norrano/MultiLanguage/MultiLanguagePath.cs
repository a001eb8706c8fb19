using System;
using System.Globalization;
using System.IO;
using Norrano.Globalization;

namespace Norrano.MultiLanguage
{
    /// <summary>
    /// The languages beside the program: Languages/code/ holds a language's files, with ISO 639-2
    /// codes such as "deu", and Languages/Language.txt the code chosen. English is built in.
    /// </summary>
    public class MultiLanguagePath
    {
        private const string STR_ENGLISH_LANGUAGE_CODE = "eng";
        private const string STR_LANGUAGE_FILE_NAME = "Language.txt";

        private readonly FileSystemWatcher m_languageFileWatcher;

        /// <summary>
        /// Raised, on a worker thread, when Language.txt changes.
        /// </summary>
        public event EventHandler<MultiLanguageChangedEventArgs> MultiLanguageChanged;

        public MultiLanguagePath()
        {
            if (!Directory.Exists(LanguagesDirectoryPath))
            {
                return;
            }

            m_languageFileWatcher = new FileSystemWatcher(LanguagesDirectoryPath, STR_LANGUAGE_FILE_NAME);
            m_languageFileWatcher.Changed += LanguageFile_Changed;
            m_languageFileWatcher.Created += LanguageFile_Changed;
            m_languageFileWatcher.Deleted += LanguageFile_Changed;
            m_languageFileWatcher.EnableRaisingEvents = true;
        }

        public static string LanguagesDirectoryPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages"); }
        }

        private static string LanguageFilePath
        {
            get { return Path.Combine(LanguagesDirectoryPath, STR_LANGUAGE_FILE_NAME); }
        }

        /// <summary>
        /// Whether a language has been chosen in Language.txt.
        /// </summary>
        public bool IsExist()
        {
            return File.Exists(LanguageFilePath);
        }

        /// <summary>
        /// The code in Language.txt; the user interface's language when none is chosen or the file
        /// cannot be read.
        /// </summary>
        public void GetLanguage(out string languageCode)
        {
            languageCode = string.Empty;

            try
            {
                languageCode = File.ReadAllText(LanguageFilePath).Trim();
            }
            catch (IOException)
            {
            }

            if (string.IsNullOrEmpty(languageCode))
            {
                languageCode = CultureInfoLanguage.GetThreeLetterISOLanguageName();
            }
        }

        /// <summary>
        /// English, and each language with a folder beside the program.
        /// </summary>
        public bool IsSupport(string languageCode)
        {
            return languageCode == STR_ENGLISH_LANGUAGE_CODE || Directory.Exists(Path.Combine(LanguagesDirectoryPath, languageCode));
        }

        public bool IsFlowDirectionRightToLeft(string languageCode)
        {
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
            {
                if (culture.ThreeLetterISOLanguageName == languageCode)
                {
                    return culture.TextInfo.IsRightToLeft;
                }
            }

            return false;
        }

        private void LanguageFile_Changed(object sender, FileSystemEventArgs e)
        {
            string languageCode = string.Empty;

            GetLanguage(out languageCode);
            MultiLanguageChanged?.Invoke(this, new MultiLanguageChangedEventArgs(languageCode));
        }
    }
}
