using System.Globalization;

namespace Norrano.Globalization
{
    public static class CultureInfoLanguage
    {
        /// <summary>
        /// The language of the user interface's culture, as the language folders name it: an ISO
        /// 639-2 code such as "deu".
        /// </summary>
        public static string GetThreeLetterISOLanguageName()
        {
            return CultureInfo.CurrentUICulture.ThreeLetterISOLanguageName;
        }
    }
}
