/*
 * Supplies the localized strings for the optimization warning prompt and for the dialog shown when
 * optimization finishes. It uses the same lookup-then-fallback pattern as the other text finders:
 * each node path goes through MultiLanguageFinder.Read, and an empty or whitespace result is
 * replaced by a built-in English constant. ReadWarningText serves the prompt, and ReadDialogText
 * handles only ShowTextTypes.Close by delegating to ReadCloseDialogText.
 */
using System.Windows;
using Norrano.MultiLanguage;

namespace SSDDashboard.Utilities
{
    internal static class OptimizationTextFinder
    {
        /// <summary>
        /// English fallbacks, each applied only when its matching lookup returns empty or
        /// whitespace text.
        /// </summary>
        private const string TXT_HEADER_WARNING = "Optimization Warning";

        private const string TXT_DESCRIPTION_1 = "The NORRANO Optimization may take several minutes to complete. This tool requires more than 1 GB of free space before proceeding. This procedure does not cause wear on the drive. Avoid or minimize system use until the process is completed, at which time all consumed space is returned.";
        private const string TXT_DESCRIPTION_2 = "Click Start to run NORRANO SSD Optimization or click Cancel to abort the operation.";

        private const string TXT_HEADER = "Optimization";

        private const string TXT_CLOSE_DIALOG_DESCRIPTION = "Optimization completed successfully.";
        /// <summary>
        /// Returned with its {0} placeholder still in it; formatting with 5 would give "Dialog will
        /// automatically close in 5".
        /// </summary>
        private const string TXT_CLOSE_DIALOG_COUNTDOWN = "Dialog will automatically close in {0}";
        private const string TXT_CLOSE_DIALOG_OK = "Ok";

        /// <summary>
        /// Returns the header, two description paragraphs and the Start and Cancel captions. The
        /// out parameters are cleared first and receive their final values only after all five
        /// lookups.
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

            // MultiLanguageFinder.Read already turns a lookup exception into an empty string, so
            // the check below covers both a missing node and a failed read.
            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/OptimizationWarning/Header", out textHeaderTemp);
            if (string.IsNullOrEmpty(textHeaderTemp) == true || string.IsNullOrWhiteSpace(textHeaderTemp) == true)
                textHeaderTemp = TXT_HEADER_WARNING;

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/OptimizationWarning/Description", out textDescTemp1);
            if (string.IsNullOrEmpty(textDescTemp1) == true || string.IsNullOrWhiteSpace(textDescTemp1) == true)
                textDescTemp1 = TXT_DESCRIPTION_1;

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/OptimizationWarning/Description2", out textDescTemp2);
            if (string.IsNullOrEmpty(textDescTemp2) == true || string.IsNullOrWhiteSpace(textDescTemp2) == true)
                textDescTemp2 = TXT_DESCRIPTION_2;

            // The Start and Cancel captions share the Miscellany section with the other dialogs
            // and fall back to literals.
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
        /// Any ShowTextTypes value other than Close leaves all four outputs empty.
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
        /// The header comes from the Optimization section, while the description and countdown come
        /// from OptimizationWarning. The secure erase dialogs read the same DialogCloseCountDown
        /// node, so editing that node changes their countdown text too.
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

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/Optimization/Header", out textHeaderTemp);
            if (string.IsNullOrEmpty(textHeaderTemp) == true || string.IsNullOrWhiteSpace(textHeaderTemp) == true)
                textHeaderTemp = TXT_HEADER;

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/OptimizationWarning/SuccessDescription", out textDescTemp);
            if (string.IsNullOrEmpty(textDescTemp) == true || string.IsNullOrWhiteSpace(textDescTemp) == true)
                textDescTemp = TXT_CLOSE_DIALOG_DESCRIPTION;

            // The countdown text is returned with any placeholder still in it.
            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/OptimizationWarning/DialogCloseCountDown", out textCountdownTemp);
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
