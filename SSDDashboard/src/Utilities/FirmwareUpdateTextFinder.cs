/*
 * Supplies the localized strings for the firmware update warning prompt and for the dialog shown
 * after the update. Each string is looked up by node path through MultiLanguageFinder.Read, and an
 * empty or whitespace result falls back to a built-in English constant, so the handled cases
 * always return non-blank text. ReadDialogText chooses the text set by ShowTextTypes and sends
 * only the Close case on to ReadCloseDialogText.
 */
using System.Windows;
using Norrano.MultiLanguage;

namespace SSDDashboard.Utilities
{
    internal static class FirmwareUpdateTextFinder
    {
        /// <summary>
        /// English fallbacks, each used only when its own lookup yields nothing usable. The header
        /// and description constants serve the warning prompt; the TXT_CLOSE_DIALOG ones serve the
        /// dialog after the update.
        /// </summary>
        private const string TXT_HEADER_WARNING = "Firmware Update Warning";

        private const string TXT_DESCRIPTION_1 = "Firmware Update replaces the firmware of the selected NORRANO SSD. Do not turn off the computer or remove the drive during the update.";
        private const string TXT_DESCRIPTION_2 = "Click Start to run Firmware Update, or click Cancel to abort the operation.";

        private const string TXT_HEADER = "Firmware Update";

        private const string TXT_CLOSE_DIALOG_DESCRIPTION = "Shutdown and restart computer to complete Firmware Update.";
        /// <summary>
        /// Holds a {0} placeholder that is returned unformatted; formatting it with 10 would give
        /// "The computer will automatically shutdown in 10".
        /// </summary>
        private const string TXT_CLOSE_DIALOG_COUNTDOWN = "The computer will automatically shutdown in {0}";
        private const string TXT_CLOSE_DIALOG_OK = "Ok";

        /// <summary>
        /// Fills the five texts of the warning prompt. All outputs are first set to empty because
        /// C# requires out parameters to be assigned, and the looked-up values are copied to them
        /// only at the end.
        /// </summary>
        public static void ReadWarningText(FrameworkElement currentWindow,
            out string textHeader, out string textDescription, out string textDescription2,
            out string runButtonText, out string cancelButtonText)
        {
            string textHeaderTemp = string.Empty;
            string textDescTemp1 = string.Empty;
            string textDescTemp2 = string.Empty;

            string runButtonTextTemp = string.Empty;
            string cancelButtonTextTemp = string.Empty;

            textHeader = string.Empty;
            textDescription = string.Empty;
            textDescription2 = string.Empty;

            runButtonText = string.Empty;
            cancelButtonText = string.Empty;

            // Each lookup has its own fallback, so a missing node affects only that one string;
            // text made only of spaces counts as missing.
            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/FirmwareUpdateWarning/Header", out textHeaderTemp);
            if (string.IsNullOrEmpty(textHeaderTemp) == true || string.IsNullOrWhiteSpace(textHeaderTemp) == true)
                textHeaderTemp = TXT_HEADER_WARNING;

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/FirmwareUpdateWarning/Description", out textDescTemp1);
            if (string.IsNullOrEmpty(textDescTemp1) == true || string.IsNullOrWhiteSpace(textDescTemp1) == true)
                textDescTemp1 = TXT_DESCRIPTION_1;

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/FirmwareUpdateWarning/Description2", out textDescTemp2);
            if (string.IsNullOrEmpty(textDescTemp2) == true || string.IsNullOrWhiteSpace(textDescTemp2) == true)
                textDescTemp2 = TXT_DESCRIPTION_2;

            // The button captions come from the shared Miscellany section and fall back to
            // literals rather than constants.
            MultiLanguageFinder.Read(currentWindow, "Miscellany/Start", out runButtonTextTemp);
            if (string.IsNullOrEmpty(runButtonTextTemp) == true || string.IsNullOrWhiteSpace(runButtonTextTemp) == true)
                runButtonTextTemp = "Start";

            MultiLanguageFinder.Read(currentWindow, "Miscellany/Cancel", out cancelButtonTextTemp);
            if (string.IsNullOrEmpty(cancelButtonTextTemp) == true || string.IsNullOrWhiteSpace(cancelButtonTextTemp) == true)
                cancelButtonTextTemp = "Cancel";

            textHeader = textHeaderTemp;
            textDescription = textDescTemp1;
            textDescription2 = textDescTemp2;

            runButtonText = runButtonTextTemp;
            cancelButtonText = cancelButtonTextTemp;
		}

        /// <summary>
        /// Only ShowTextTypes.Close is handled; for any other value all four outputs stay empty, so
        /// the caller gets blank texts rather than an error.
        /// </summary>
        public static void ReadDialogText(FrameworkElement currentWindow, ShowTextTypes textType,
            out string textHeader, out string textDescription, out string textCountdown, out string okButtonText)
        {
            textHeader = string.Empty;
            textDescription = string.Empty;
            textCountdown = string.Empty;

            okButtonText = string.Empty;

            switch (textType)
            {
                case ShowTextTypes.Close:
                    ReadCloseDialogText(currentWindow, out textHeader, out textDescription, out textCountdown, out okButtonText);
                    break;
            }
        }

        /// <summary>
        /// Builds the texts for the dialog after the update. The header is read from the
        /// FirmwareUpdate section, while the description and countdown come from DescriptionRestart
        /// nodes under FirmwareUpdateWarning.
        /// </summary>
        private static void ReadCloseDialogText(FrameworkElement currentWindow, 
            out string textHeader, out string textDescription, out string textCountdown, out string okButtonText)
        {
            string textHeaderTemp = string.Empty;
            string textDescTemp = string.Empty;
            string textCountdownTemp = string.Empty;

            string okButtonTextTemp = string.Empty;

            textHeader = string.Empty;
            textDescription = string.Empty;
            textCountdown = string.Empty;
            
            okButtonText = string.Empty;

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/FirmwareUpdate/Header", out textHeaderTemp);
            if (string.IsNullOrEmpty(textHeaderTemp) == true || string.IsNullOrWhiteSpace(textHeaderTemp) == true)
                textHeaderTemp = TXT_HEADER;

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/FirmwareUpdateWarning/DescriptionRestart", out textDescTemp);
            if (string.IsNullOrEmpty(textDescTemp) == true || string.IsNullOrWhiteSpace(textDescTemp) == true)
                textDescTemp = TXT_CLOSE_DIALOG_DESCRIPTION;

            // The countdown is returned unformatted, whether localized or the fallback, so any
            // placeholder is still in it.
            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/FirmwareUpdateWarning/DescriptionRestart2", out textCountdownTemp);
            if (string.IsNullOrEmpty(textCountdownTemp) == true || string.IsNullOrWhiteSpace(textCountdownTemp) == true)
                textCountdownTemp = TXT_CLOSE_DIALOG_COUNTDOWN;

            MultiLanguageFinder.Read(currentWindow, "Miscellany/Ok", out okButtonTextTemp);
            if (string.IsNullOrEmpty(okButtonTextTemp) == true || string.IsNullOrWhiteSpace(okButtonTextTemp) == true)
                okButtonTextTemp = TXT_CLOSE_DIALOG_OK;

            textHeader = textHeaderTemp;
            textDescription = textDescTemp;
            textCountdown = textCountdownTemp;

            okButtonText = okButtonTextTemp;
		}
    }
}
