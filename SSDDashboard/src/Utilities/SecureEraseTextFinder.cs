/*
 * Supplies localized strings for the secure erase warning prompt and for three result dialogs:
 * completion with an automatic close, a restart notice and a failure notice. Every string is
 * looked up by node path through MultiLanguageFinder.Read and replaced by an English constant when
 * it is empty or whitespace. ReadDialogText chooses the dialog by ShowTextTypes and delegates to
 * one private reader per case. All three readers share the SecureErase header node and the
 * Miscellany/Ok caption, and they differ only in description and countdown.
 */
using System.Windows;
using Norrano.MultiLanguage;

namespace SSDDashboard.Utilities
{
    internal static class SecureEraseTextFinder
    {
        /// <summary>
        /// Fallbacks for the warning prompt.
        /// </summary>
        private const string TXT_HEADER_WARNING = "Secure Erase Warning";

        private const string TXT_DESCRIPTION_1 = "Secure Erase is an unrecoverable operation that permanently deletes all data on the selected NORRANO SSD. This operation usually takes 1-2 minutes. Your system may appear to stop responding. Do not disconnect power until completed.";
        private const string TXT_DESCRIPTION_2 = "Click Start to run Secure Erase, or click Cancel to abort the operation.";

        /// <summary>
        /// Fallbacks for the result dialogs. The header and the Ok caption are reused by the close,
        /// reboot and failed readers alike.
        /// </summary>
        private const string TXT_HEADER = "Secure Erase";
        private const string TXT_CLOSE_DIALOG_DESCRIPTION = "Secure Erase completed successfully.";
        private const string TXT_CLOSE_DIALOG_COUNTDOWN = "Dialog will automatically close in {0}";
        private const string TXT_CLOSE_DIALOG_OK = "Ok";

        /// <summary>
        /// Fallbacks used only by the reboot dialog. Its countdown keeps a {0} placeholder, so
        /// formatting with 30 would read "The computer will automatically reboot in 30."
        /// </summary>
        private const string TXT_REBOOT_DIALOG_DESCRIPTION = "The computer will now be restarted to complete the Secure Erase process.";
        private const string TXT_REBOOT_DIALOG_COUNTDOWN = "The computer will automatically reboot in {0}.";

        /// <summary>
        /// Failure description; the failed dialog takes its countdown text from the close-dialog
        /// fallback.
        /// </summary>
        private const string TXT_FAILED_DIALOG_DESCRIPTION = "Secure Erase failed.";

        /// <summary>
        /// Fills the header, two descriptions and the Start and Cancel captions. Outputs are
        /// cleared first to satisfy the out rule and get their final values only after every
        /// lookup, each lookup having its own fallback.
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

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/SecureEraseWarning/Header", out textHeaderTemp);
            if (string.IsNullOrEmpty(textHeaderTemp) == true || string.IsNullOrWhiteSpace(textHeaderTemp) == true)
                textHeaderTemp = TXT_HEADER_WARNING;

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/SecureEraseWarning/Description", out textDescTemp1);
            if (string.IsNullOrEmpty(textDescTemp1) == true || string.IsNullOrWhiteSpace(textDescTemp1) == true)
                textDescTemp1 = TXT_DESCRIPTION_1;

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/SecureEraseWarning/Description2", out textDescTemp2);
            if (string.IsNullOrEmpty(textDescTemp2) == true || string.IsNullOrWhiteSpace(textDescTemp2) == true)
                textDescTemp2 = TXT_DESCRIPTION_2;

            // Start and Cancel come from the shared Miscellany section, with literal fallbacks.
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
        /// Three cases are handled: Close, Reboot and Failed. Each case assigns the outputs again
        /// through its own reader, overwriting the empty defaults set above. Any other value leaves
        /// all four outputs empty.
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

                case ShowTextTypes.Reboot:
                    ReadRebootDialogText(currentWindow, out textHeader, out textDescription, out textCountdown, out okButtonText);
                    break;

                case ShowTextTypes.Failed:
                    ReadFailedDialogText(currentWindow, out textHeader, out textDescription, out textCountdown, out okButtonText);
                    break;
            }
        }

        /// <summary>
        /// Texts for the completion dialog, which closes itself after a countdown.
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

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/SecureErase/Header", out textHeaderTemp);
            if (string.IsNullOrEmpty(textHeaderTemp) == true || string.IsNullOrWhiteSpace(textHeaderTemp) == true)
                textHeaderTemp = TXT_HEADER;

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/SecureEraseWarning/SuccessDescription", out textDescTemp);
            if (string.IsNullOrEmpty(textDescTemp) == true || string.IsNullOrWhiteSpace(textDescTemp) == true)
                textDescTemp = TXT_CLOSE_DIALOG_DESCRIPTION;

            // The countdown node is read from the OptimizationWarning section, the same node the
            // optimization close dialog uses, so both dialogs share one localized countdown text.
            // Only the fallback constant belongs to this class.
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

        /// <summary>
        /// Texts for the restart notice. The description and countdown come from the
        /// DescriptionRestart nodes of SecureEraseWarning and fall back to the TXT_REBOOT
        /// constants, while the button caption falls back to the same Ok text as the other dialogs.
        /// </summary>
        private static void ReadRebootDialogText(FrameworkElement currentWindow, 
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

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/SecureErase/Header", out textHeaderTemp);
            if (string.IsNullOrEmpty(textHeaderTemp) == true || string.IsNullOrWhiteSpace(textHeaderTemp) == true)
                textHeaderTemp = TXT_HEADER;

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/SecureEraseWarning/DescriptionRestart", out textDescTemp);
            if (string.IsNullOrEmpty(textDescTemp) == true || string.IsNullOrWhiteSpace(textDescTemp) == true)
                textDescTemp = TXT_REBOOT_DIALOG_DESCRIPTION;

            // Returned unformatted, so any placeholder is still in the text.
            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/SecureEraseWarning/DescriptionRestart2", out textCountdownTemp);
            if (string.IsNullOrEmpty(textCountdownTemp) == true || string.IsNullOrWhiteSpace(textCountdownTemp) == true)
                textCountdownTemp = TXT_REBOOT_DIALOG_COUNTDOWN;

            MultiLanguageFinder.Read(currentWindow, "Miscellany/Ok", out okButtonTextTemp);
            if (string.IsNullOrEmpty(okButtonTextTemp) == true || string.IsNullOrWhiteSpace(okButtonTextTemp) == true)
                okButtonTextTemp = TXT_CLOSE_DIALOG_OK;

            textHeader = textHeaderTemp;
            textDescription = textDescTemp;
            textCountdown = textCountdownTemp;

            okButtonText = okButtonTextTemp;
		}

        /// <summary>
        /// Texts for the failure notice. Only the description differs from the completion dialog;
        /// the countdown uses the same shared node and fallback.
        /// </summary>
        private static void ReadFailedDialogText(FrameworkElement currentWindow, 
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

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/SecureErase/Header", out textHeaderTemp);
            if (string.IsNullOrEmpty(textHeaderTemp) == true || string.IsNullOrWhiteSpace(textHeaderTemp) == true)
                textHeaderTemp = TXT_HEADER;

            MultiLanguageFinder.Read(currentWindow, "SSDDashboard/SecureEraseWarning/FailedDescription", out textDescTemp);
            if (string.IsNullOrEmpty(textDescTemp) == true || string.IsNullOrWhiteSpace(textDescTemp) == true)
                textDescTemp = TXT_FAILED_DIALOG_DESCRIPTION;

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
