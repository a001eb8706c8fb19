/*
 * Maps a drive health level to a short localized label for the summary view. It reads Summary
 * nodes through MultiLanguageFinder.Read and falls back to fixed English words.
 */
using System.Windows;
using Norrano.ComputerSystemHardware.Storage;
using Norrano.MultiLanguage;

namespace SSDDashboard.Utilities
{
    internal static class SummaryTextFinder
    {
        private const string TXT_HEADER_WARNING = "Firmware Update Warning";

        private const string TXT_DESCRIPTION_1 = "Secure Erase is an unrecoverable operation that permanently deletes all data on the selected NORRANO SSD. This operation usually takes 1-2 minutes. Your system may appear to stop responding. Do not disconnect power until completed.";
        private const string TXT_DESCRIPTION_2 = "Click Run to start Secure Erase, or click Cancel to abort the operation.";

        private const string TXT_HEADER = "Firmware Update";

        private const string TXT_CLOSE_DIALOG_DESCRIPTION = "Shutdown and restart computer to complete Firmware Update.";
        private const string TXT_CLOSE_DIALOG_COUNTDOWN = "The computer will automatically shutdown in {0}";
        private const string TXT_CLOSE_DIALOG_OK = "Ok";

        /// <summary>
        /// Caution and Warning get their own labels, and every other level falls into the default
        /// branch and is shown with the Good text. Warning is read from the Bad node and falls back
        /// to "Poor". Each branch assigns destinationText, so the out value is always set.
        /// </summary>
        public static void ReadHealthStatusText(FrameworkElement currentWindow, StorageHealthLevels sourceHealthStatus, out string destinationText)
        {
            string healthStatusText = string.Empty;

            switch (sourceHealthStatus)
            {
                case StorageHealthLevels.Caution:
                    MultiLanguageFinder.Read(currentWindow, "SSDDashboard/Summary/Caution", out healthStatusText);

                    // Besides empty or whitespace text, a translation longer than 7 characters is
                    // replaced by the fallback. A 7-character text is kept, while an 8-character
                    // one shows "Caution" instead. The same limit applies in every branch, and
                    // each fallback fits it, since "Caution" is exactly 7 characters.
                    if (string.IsNullOrEmpty(healthStatusText) == true || string.IsNullOrWhiteSpace(healthStatusText) == true || healthStatusText.Length > 7)
                        healthStatusText = "Caution";

                    destinationText = healthStatusText ;
                    break;

                case StorageHealthLevels.Warning:
                    MultiLanguageFinder.Read(currentWindow, "SSDDashboard/Summary/Bad", out healthStatusText);

                    if (string.IsNullOrEmpty(healthStatusText) == true || string.IsNullOrWhiteSpace(healthStatusText) == true || healthStatusText.Length > 7)
                        healthStatusText = "Poor";

                    destinationText = healthStatusText;
                    break;

                default:
                    MultiLanguageFinder.Read(currentWindow, "SSDDashboard/Summary/Good", out healthStatusText);

                    if (string.IsNullOrEmpty(healthStatusText) == true || string.IsNullOrWhiteSpace(healthStatusText) == true || healthStatusText.Length > 7)
                        healthStatusText = "Good";

                    destinationText = healthStatusText;
                    break;
            }
        }
    }
}
