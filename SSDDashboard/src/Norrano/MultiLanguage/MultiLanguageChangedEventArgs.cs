using System;

namespace Norrano.MultiLanguage
{
    public delegate void AppLanguageChangedEventHandler(string newLanguageCode);

    public class MultiLanguageChangedEventArgs : EventArgs
    {
        public MultiLanguageChangedEventArgs(string languageCode)
        {
            LanguageCode = languageCode;
        }

        /// <summary>
        /// The ISO 639-2 code of the language now chosen, e.g. "deu".
        /// </summary>
        public string LanguageCode { get; private set; }
    }
}
