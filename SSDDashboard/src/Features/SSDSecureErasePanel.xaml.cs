/*
 * Confirms and runs a secure erase of one disk drive from a WPF user control. InitializeDevice
 * stores the drive. It flags the inner panel as an operating-system disk when one of the drive's
 * logical drives begins the system directory's root, or when its identify data lacks the Activaied
 * feature bit. The erase button opens two MahApps confirmations in turn, and the second one shows
 * a continuous progress bar and starts a SecureEraseBackgroundWorker on the stored drive.
 * DoWorkBegining bubbles just before the worker starts and DoWorkCompleted as soon as it finishes,
 * after which an error dialog or a countdown dialog reports the outcome.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using Norrano;
using Norrano.Metro;
using Norrano.Metro.Storage;
using Norrano.ComputerSystemHardware.Storage;
using Norrano.ComputerSystemHardware.Storage.Controllers;
using MahApps.Metro.Controls.Dialogs;
using SSDDashboard.Utilities;

namespace SSDDashboard.Features
{
    /// <summary>
    /// Interaction logic for SSDSecureErasePanel.xaml
    /// </summary>
    public partial class SSDSecureErasePanel : UserControl
    {

        #region Field(s)

        /// <summary>
        /// Set by InitializeDevice and handed to the erase worker as its argument; while it is
        /// null, StartSecureEraseBackgroundWorker returns without raising any event.
        /// </summary>
        private GenericDiskDrive m_diskDrive;

        #endregion

        #region Property(Routed) Event(s)

        /// <summary>
        /// Bubbling routed event, raised through RaiseDoWorkBeginingEvent immediately before the
        /// worker is created and started.
        /// </summary>
        public static readonly RoutedEvent DoWorkBeginingEvent = EventManager.RegisterRoutedEvent("DoWorkBegining", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SSDSecureErasePanel));

        public event RoutedEventHandler DoWorkBegining
        {
            add { AddHandler(DoWorkBeginingEvent, value); }
            remove { RemoveHandler(DoWorkBeginingEvent, value); }
        }

        /// <summary>
        /// Raised first thing in Worker_RunWorkerCompleted, before the outcome is examined, so
        /// handlers get it after an error, a cancellation, a success or a failure alike.
        /// </summary>
        public static readonly RoutedEvent DoWorkCompletedEvent = EventManager.RegisterRoutedEvent("DoWorkCompleted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SSDSecureErasePanel));

        public event RoutedEventHandler DoWorkCompleted
        {
            add { AddHandler(DoWorkCompletedEvent, value); }
            remove { RemoveHandler(DoWorkCompletedEvent, value); }
        }

        #endregion

        #region Constructor(s)

        public SSDSecureErasePanel()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Returns false only for a null drive, and true otherwise, even when the system root
        /// cannot be found. The stored drive is replaced before any check, and the flag on the
        /// inner panel is worked out afresh on every call.
        /// </summary>
        public bool InitializeDevice(GenericDiskDrive targetDiskDrive)
        {
            bool bResult = false;

            List<String> logicalDrives = new List<String>();
            String sysDrive = string.Empty;

            if (targetDiskDrive == null)
            {
                return bResult;
            }

            this.m_diskDrive = targetDiskDrive;

            bResult = true;

            // Reset first so a flag from a previously set drive does not carry over.
            this.ucDiskDriveSecureErasePanel.IsOperatingSystemDisk = false;

            // For a system directory of C:\Windows\System32 the root is C:\, the string each
            // logical drive is matched against.
            sysDrive = System.IO.Path.GetPathRoot(System.Environment.SystemDirectory);
            // IsNullOrWhiteSpace already covers null and empty. Leaving here skips both the volume
            // match and the feature-bit check, so the flag stays false.
            if (string.IsNullOrEmpty(sysDrive) || string.IsNullOrWhiteSpace(sysDrive))
            {
                return bResult;
            }

            logicalDrives = new List<String>();
            targetDiskDrive.GetLogicalDrives(ref logicalDrives);
            if (logicalDrives.Count > 0)
            {
                for (int i = 0; i < logicalDrives.Count; i++)
                {
                    // Matches when the system root begins with this logical drive, for example C:
                    // against C:\, and the first match ends the loop.
                    if (sysDrive.IndexOf(logicalDrives[i]) == 0)
                    {
                        this.ucDiskDriveSecureErasePanel.IsOperatingSystemDisk = true;
                        break;
                    }
                }
            }

            // When the Activaied bit is clear in FeatureFlag, the drive gets the operating-system
            // flag too, even if none of its volumes holds the system root. The inner check only
            // avoids setting a flag that is already true.
            if (((this.m_diskDrive.IdentifyDeviceData.FeatureFlag) & StorageControllerFeatureTypes.Activaied) != StorageControllerFeatureTypes.Activaied)
            {
                if (this.ucDiskDriveSecureErasePanel.IsOperatingSystemDisk == false)
                {
                    this.ucDiskDriveSecureErasePanel.IsOperatingSystemDisk = true;
                }
            }

            return bResult;

        }

        protected void RaiseDoWorkBeginingEvent()
        {
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(SSDSecureErasePanel.DoWorkBeginingEvent);
            this.RaiseEvent(routedEventArgs);
        }

        protected void RaiseDoWorkCompletedEvent()
        {
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(SSDSecureErasePanel.DoWorkCompletedEvent);
            this.RaiseEvent(routedEventArgs);
        }

        /// <summary>
        /// Only opens the first confirmation; the erase itself starts from the second one.
        /// </summary>
        private void ucDiskDriveSecureErasePanel_EraseButtonClick(object sender, RoutedEventArgs e)
        {
            this.ShowWarningMessageDialog();
        }

        /// <summary>
        /// First confirmation. Returns without showing anything when the control is not hosted in a
        /// MetroWindow, since the dialog needs one as its parent. An affirmative answer leads to
        /// the second dialog, and any other result only writes to the console.
        /// </summary>
        private async void ShowWarningMessageDialog()
        {
            string dialogTitle = string.Empty;
            string dialogMessage = string.Empty;
            string confirmMessage = string.Empty;
            string operationMessage = string.Empty;
            string sureButtonText = string.Empty;
            string cancelButtonText = string.Empty;

            MahApps.Metro.Controls.MetroWindow parentWindow = Window.GetWindow(this) as MahApps.Metro.Controls.MetroWindow;
            if (parentWindow == null)
            {
                return;
            }

            SecureEraseTextFinder.ReadWarningText(this, out dialogTitle, out confirmMessage, out operationMessage, out sureButtonText, out cancelButtonText);

            // Creates the settings.
            MetroDialogSettings settings = new MetroDialogSettings()
            {
                AffirmativeButtonText = sureButtonText,
                NegativeButtonText = cancelButtonText,
                ColorScheme = MetroDialogColorScheme.Accented
            };

            // {1} is used twice, so the confirm and operation messages end up separated by one
            // blank line: confirm, NewLine, NewLine, operation.
            dialogMessage = string.Format("{0}{1}{1}{2}", confirmMessage, System.Environment.NewLine, operationMessage);
            var result = await DialogManager.ShowMessageAsync(parentWindow, dialogTitle, dialogMessage, MessageDialogStyle.AffirmativeAndNegative, settings);
            if (result == MessageDialogResult.Affirmative)
            {
                System.Console.WriteLine("start Secure Erase");
                this.ShowAndStartSecureEraseBackgroundWorkerMessageDialog();
            }
            else
            {
                System.Console.WriteLine("abort Secure Erase");
            }
        }

        /// <summary>
        /// Second confirmation, with the same title and buttons but only the operation message. On
        /// an affirmative answer the progress bar is shown before the worker starts, and any other
        /// answer hides it.
        /// </summary>
        private async void ShowAndStartSecureEraseBackgroundWorkerMessageDialog()
        {
            string dialogTitle = string.Empty;
            string dialogMessage = string.Empty;
            string confirmMessage = string.Empty;
            string operationMessage = string.Empty;
            string sureButtonText = string.Empty;
            string cancelButtonText = string.Empty;

            MahApps.Metro.Controls.MetroWindow parentWindow = Window.GetWindow(this) as MahApps.Metro.Controls.MetroWindow;
            if (parentWindow == null)
            {
                return;
            }

            SecureEraseTextFinder.ReadWarningText(this, out dialogTitle, out confirmMessage, out operationMessage, out sureButtonText, out cancelButtonText);

            // Creates the settings.
            MetroDialogSettings settings = new MetroDialogSettings()
            {
                AffirmativeButtonText = sureButtonText,
                NegativeButtonText = cancelButtonText,
                ColorScheme = MetroDialogColorScheme.Accented
            };

            dialogMessage = string.Format("{0}", operationMessage);
            var result = await DialogManager.ShowMessageAsync(parentWindow, dialogTitle, dialogMessage, MessageDialogStyle.AffirmativeAndNegative, settings);
            if (result == MessageDialogResult.Affirmative)
            {
                System.Console.WriteLine("start Secure Erase");
                this.ucDiskDriveSecureErasePanel.ShowContinuousProgressBar(true);
                this.StartSecureEraseBackgroundWorker();
            }
            else
            {
                System.Console.WriteLine("abort Secure Erase");
                this.ucDiskDriveSecureErasePanel.ShowContinuousProgressBar(false);
            }
        }

        /// <summary>
        /// The null check comes before RaiseDoWorkBeginingEvent, so the begin event is never raised
        /// without a worker being started. The stored drive reaches the worker as its
        /// RunWorkerAsync argument.
        /// </summary>
        private void StartSecureEraseBackgroundWorker()
        {
            if (this.m_diskDrive == null)
            {
                return;
            }

            this.RaiseDoWorkBeginingEvent();

            var worker = new Norrano.ComputerSystemHardware.Storage.FileSystem.SecureEraseBackgroundWorker();
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            worker.RunWorkerAsync(this.m_diskDrive);
        }

        /// <summary>
        /// Handles the end of the erase. The progress bar is hidden only if it is visible. An error
        /// shows the error dialog with its message and stops there, and a cancellation shows
        /// nothing further.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string dialogTitle = string.Empty;
            string dialogMessage = string.Empty;
            string buttonText = string.Empty;
            string countDownMessage = string.Empty;

            ShowTextTypes showTextType = ShowTextTypes.None;

            this.RaiseDoWorkCompletedEvent();

            if (this.ucDiskDriveSecureErasePanel.IsContinuousProgressBarVisible())
            {
                this.ucDiskDriveSecureErasePanel.ShowContinuousProgressBar(false);
            }

            if (e.Error != null)
            {
                this.ShowMessageDialog(true, e.Error.Message);
                return;
            }

            if (!e.Cancelled)
            {
                // e.Result must be a boxed bool, or the cast throws. True selects the Close texts
                // and false the Failed texts, and both are fed to the countdown dialog.
                showTextType = (bool)e.Result ? ShowTextTypes.Close : ShowTextTypes.Failed;
                SecureEraseTextFinder.ReadDialogText(this, showTextType, out dialogTitle, out dialogMessage, out countDownMessage, out buttonText);
                this.ShowRebootMessageDialog(dialogTitle, dialogMessage, countDownMessage, buttonText);
            }
        }

        /// <summary>
        /// Shows a one-off message, with bError only picking the title. A null, empty or whitespace
        /// message, or a missing MetroWindow parent, shows nothing. No button texts are set, so
        /// MahApps defaults appear, and the dialog result is ignored.
        /// </summary>
        private async void ShowMessageDialog(bool bError, string errorMessage)
        {
            string dialogTitle;
            string dialogMessage = string.Empty;
            if (string.IsNullOrEmpty(errorMessage) || string.IsNullOrWhiteSpace(errorMessage))
            {
                return;
            }

            MahApps.Metro.Controls.MetroWindow parentWindow = Window.GetWindow(this) as MahApps.Metro.Controls.MetroWindow;
            if (parentWindow == null)
            {
                return;
            }

            // Creates the settings.
            MetroDialogSettings settings = new MetroDialogSettings()
            {
                OwnerCanCloseWithDialog = true,
                ColorScheme = MetroDialogColorScheme.Accented
            };

            if (bError)
            {
                dialogTitle = "Secure Erase Error";
            }
            else
            {
                dialogTitle = "Secure Erase Information";
            }

            dialogMessage = string.Format("{0}", errorMessage);
            await DialogManager.ShowMessageAsync(parentWindow, dialogTitle, dialogMessage, MessageDialogStyle.AffirmativeAndNegative, settings);
        }

        /// <summary>
        /// Shows a progress dialog that counts totalInterval (10) seconds down once a second, then
        /// waits 2 more seconds and closes. Both texts must be non-blank and the control must sit
        /// in a MetroWindow, or nothing is shown. Nothing here acts when the countdown ends; the
        /// dialog only closes.
        /// </summary>
        private async void ShowRebootMessageDialog(string title, string rebootMessage, string countDownMessage, string buttonText)
        {
            string dialogMessage = string.Empty;
            string messageFormat = string.Empty;
            double totalInterval = 10;

            if (string.IsNullOrEmpty(rebootMessage) || string.IsNullOrWhiteSpace(rebootMessage))
            {
                return;
            }

            if (string.IsNullOrEmpty(countDownMessage) || string.IsNullOrWhiteSpace(countDownMessage))
            {
                return;
            }

            MahApps.Metro.Controls.MetroWindow parentWindow = Window.GetWindow(this) as MahApps.Metro.Controls.MetroWindow;
            if (parentWindow == null)
            {
                return;
            }

            // The joined text is itself used as a format string, so a {0} in either part receives
            // the remaining time, and any other brace in them makes string.Format throw.
            messageFormat = string.Format("{0}{1}{2}", rebootMessage, System.Environment.NewLine, countDownMessage);
            // The initial text shows the full 10 seconds as 00:00:10.
            dialogMessage = string.Format(messageFormat, TimeSpan.FromSeconds(totalInterval));

            // Creates the settings.
            MetroDialogSettings settings = new MetroDialogSettings()
            {
                NegativeButtonText = buttonText,
                ColorScheme = MetroDialogColorScheme.Accented
            };

            ProgressDialogController controller = await DialogManager.ShowProgressAsync(parentWindow, title, dialogMessage, false, settings);
            // Makes the negative button available; clicking it sets IsCanceled, which the loop
            // checks on each pass.
            controller.SetCancelable(true);

            double i = 0;
            // Makes 11 passes, i = 0 to 10, each followed by a one-second wait unless canceled.
            while (i <= totalInterval)
            {
                // i / 100 * 10 equals i / 10: i = 3 gives 0.3, and the last pass, i = 10, gives
                // 1.0.
                double progress = i / 100 * 10;
                controller.SetProgress(progress);

                double remainingSeconds = totalInterval - i;
                // Remaining time: i = 3 leaves 7 seconds, shown as 00:00:07.
                dialogMessage = string.Format(messageFormat, TimeSpan.FromSeconds(remainingSeconds).ToString(@"hh\:mm\:ss"));
                controller.SetMessage(dialogMessage);

                // Checked after the update, so a cancel exits without the one-second wait; the
                // 2-second pause below still runs before closing.
                if (controller.IsCanceled)
                {
                    break;
                }

                i++;
                await Task.Delay(1000);
            }

            await Task.Delay(2000);
            await controller.CloseAsync();
        }

    }
}
