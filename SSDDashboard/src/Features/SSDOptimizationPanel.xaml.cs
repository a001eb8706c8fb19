using Norrano;
using Norrano.ComputerSystemHardware.Storage;
using Norrano.ComputerSystemHardware.Storage.Controllers;
using Norrano.ComputerSystemHardware.Storage.FileSystem;
using Norrano.Metro.Storage;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using SSDDashboard.Utilities;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Windows;

namespace SSDDashboard.Features
{
    /// <summary>
    /// UI content to show SSD drive optimization information panel
    /// </summary>
    public partial class SSDOptimizationPanel
    {
        /// <summary>
        /// The SSD to optimize
        /// </summary>
        private GenericDiskDrive m_diskDrive;

        /// <summary>
        /// One worker is kept for the panel's lifetime, so Cancel can reach the running instance
        /// and handlers are attached only once.
        /// </summary>
        private OptimizationBackgroundWorker m_backgroundWorker;

        /// <summary>
        /// Constructor
        /// </summary>
        public SSDOptimizationPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Optimization background worker begining event
        /// </summary>
        public static readonly RoutedEvent DoWorkBeginingEvent = EventManager.RegisterRoutedEvent("DoWorkBegining", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SSDOptimizationPanel));
        public event RoutedEventHandler DoWorkBegining
        {
            add { this.AddHandler(DoWorkBeginingEvent, value); }
            remove { this.RemoveHandler(DoWorkBeginingEvent, value); }
        }

        /// <summary>
        /// Optimization background worker have been completed event
        /// </summary>
        public static readonly RoutedEvent DoWorkCompletedEvent = EventManager.RegisterRoutedEvent("DoWorkCompleted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SSDOptimizationPanel));
        public event RoutedEventHandler DoWorkCompleted
        {
            add { this.AddHandler(DoWorkCompletedEvent, value); }
            remove { this.RemoveHandler(DoWorkCompletedEvent, value); }
        }

        #region Public Method
        /// <summary>
        /// To initialize device information
        /// </summary>
        /// <param name="targetDiskDrive">Target SSD device</param>
        /// <returns>True for success, otherwise return false</returns>
        public bool InitializeDevice(GenericDiskDrive targetDiskDrive)
        {
            // Returns false only for a null drive; an unsupported drive still returns true but the
            // panel stays disabled.
            bool bRet = false;

            // check input parameters
            if (null == targetDiskDrive)
                return bRet;

            // show information
            m_diskDrive = targetDiskDrive;
            // The drive is stored before the feature check, so the worker can use it later.
            bRet = true;

            // init optimization status flag
            if (targetDiskDrive.IdentifyDeviceData.FeatureFlag.HasFlag(StorageControllerFeatureTypes.IsOptimizationSupport))
                ucDiskDriveOptimizationPanel.IsEnabled = true;
            else
                ucDiskDriveOptimizationPanel.IsEnabled = false;

            // The panel is enabled only when the drive's feature flags include optimization
            // support.
            return bRet;
        }
        #endregion

        #region Protected Method
        /// <summary>
        /// To raise event
        /// </summary>
        protected void RaiseDoWorkBeginingEvent()
        {
            // Bubbling lets a host above this panel lock its UI for the duration of the
            // optimization.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(DoWorkBeginingEvent);
            this.RaiseEvent(routedEventArgs);
        }

        /// <summary>
        /// To raise event
        /// </summary>
        protected void RaiseDoWorkCompletedEvent()
        {
            // Raised on every completion path, whether error, cancel or success, so the host can
            // always unlock its UI.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(DoWorkCompletedEvent);
            this.RaiseEvent(routedEventArgs);
        }
        #endregion

        #region Private Method
        /// <summary>
        /// On optimize button click event handler
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void ucDiskDriveOptimizationPanel_OptimizeButtonClick(object sender, RoutedEventArgs e)
        {
            // show message
            ShowAndStartOptimizationBackgroundWorkerMessageDialog();
        }

        /// <summary>
        /// On cancel button click event handler
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void ucDiskDriveOptimizationPanel_CancelButtonClick(object sender, RoutedEventArgs e)
        {
            // stop background worker
            CancelOptimizationBackgroundWorker();
        }

        /// <summary>
        /// To show the MetroDialog
        /// </summary>
        private async void ShowAndStartOptimizationBackgroundWorkerMessageDialog()
        {
            string title = string.Empty;
            string description = string.Empty;
            string info = string.Empty;
            string info2 = string.Empty;
            string affirmativeText = string.Empty;
            string negativeText = string.Empty;

            // check input pamameter
            MetroWindow mainWindow = System.Windows.Window.GetWindow(this) as MetroWindow;
            if (null == mainWindow)
                return;

            // All dialog texts come from OptimizationTextFinder, including the button captions.
            OptimizationTextFinder.ReadWarningText(this, out title, out info, out info2, out affirmativeText, out negativeText);

            // create settings
            MetroDialogSettings dialogSettings = new MetroDialogSettings();
            dialogSettings.AffirmativeButtonText = affirmativeText;
            dialogSettings.NegativeButtonText = negativeText;
            dialogSettings.ColorScheme = MetroDialogColorScheme.Accented;

            // create display message
            description = string.Format("{0}", info);
            // A blank line separates the two warning paragraphs.
            description += Environment.NewLine;
            description += Environment.NewLine;
            description += info2;

            // show dialog
            MessageDialogResult results = await DialogManager.ShowMessageAsync(mainWindow, title, description, MessageDialogStyle.AffirmativeAndNegative, dialogSettings);
            // Only the affirmative button starts work; any other result, including a closed
            // dialog, just hides the bar.
            if (results == MessageDialogResult.Affirmative)
            {
                ucDiskDriveOptimizationPanel.ShowContinuousProgressBar(true);

                // start optimization background worker
                StartOptimizationBackgroundWorker();
            }
            else
            {
                ucDiskDriveOptimizationPanel.ShowContinuousProgressBar(false);
            }
        }

        /// <summary>
        /// To start the drive optimization background worker
        /// </summary>
        private void StartOptimizationBackgroundWorker()
        {
            List<string> pLogicalPaths = null;
            DummyFileConfig pConfig = null;

            // check need to process or not
            if (null == m_diskDrive)
                return;

            // The list is filled by the drive; with no logical drive pConfig stays null and the
            // worker still gets started with that null.
            pLogicalPaths = new List<string>();
            m_diskDrive.GetLogicalDrives(ref pLogicalPaths);
            if (pLogicalPaths.Count > 0)
            {
                pConfig = new DummyFileConfig();
                // Only the first logical drive is used, written as a root path, e.g. a letter C
                // becomes "C:\".
                pConfig.RootPath = string.Format(@"{0}:\", pLogicalPaths[0]);
            }

            // raise event to notify client to lock function ui area
            RaiseDoWorkBeginingEvent();

            // start background worker
            if (null == m_backgroundWorker)
            {
                // Handlers are attached only when the worker is first made; reusing it avoids
                // duplicate completion calls.
                m_backgroundWorker = new OptimizationBackgroundWorker();
                m_backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
                m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
            }
            // Starting again while the worker is still busy makes RunWorkerAsync throw
            // InvalidOperationException.
            m_backgroundWorker.RunWorkerAsync(pConfig);
        }

        /// <summary>
        /// To stop the optimization backgroud worker
        /// </summary>
        private void CancelOptimizationBackgroundWorker()
        {
            // Cancelling only signals the worker; it ends through RunWorkerCompleted with
            // Cancelled set.
            if (null != m_backgroundWorker)
                m_backgroundWorker.CancelAsync();
        }

        /// <summary>
        /// Optimization background worker progress changed event handler
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage goes straight to the panel's progress display.
            ucDiskDriveOptimizationPanel.ReportProgress(e.ProgressPercentage);
        }

        /// <summary>
        /// Optimization background worker completed event handler
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string title = string.Empty;
            string reboot = string.Empty;
            string countDownMessage = string.Empty;
            string btn = string.Empty;

            // raise event to notify the UI element
            RaiseDoWorkCompletedEvent();

            // close window to restore user operation
            if (ucDiskDriveOptimizationPanel.IsContinuousProgressBarVisible())
                ucDiskDriveOptimizationPanel.ShowContinuousProgressBar(false);

            // check error
            if (null != e.Error)
            {
                // Errors are shown and no countdown follows.
                ShowMessageDialog(true, e.Error.Message);
                return;
            }

            // check userstate
            if (false == e.Cancelled)
            {
                // The completion text and countdown appear only on success; a user cancel shows
                // nothing.
                OptimizationTextFinder.ReadDialogText(this, ShowTextTypes.Close, out title, out reboot, out countDownMessage, out btn);
                ShowRebootMessageDialog(title, reboot, countDownMessage, btn);
            }
        }

        /// <summary>
        /// To show the MetroDialog
        /// </summary>
        /// <param name="bError">True for error, otherwise infomration</param>
        /// <param name="errorMessage">Error or information message</param>
        private async void ShowMessageDialog(bool bError, string errorMessage)
        {
            // Unlike the firmware panel, the titles here are fixed strings.
            string title;
            string dialogMessage = string.Empty;

            // check message
            if (string.IsNullOrEmpty(errorMessage) || string.IsNullOrWhiteSpace(errorMessage))
                return;

            // check input pamameter
            MetroWindow mainWindow = System.Windows.Window.GetWindow(this) as MetroWindow;
            if (null == mainWindow)
                return;

            // create settings
            MetroDialogSettings dialogSettings = new MetroDialogSettings();
            dialogSettings.OwnerCanCloseWithDialog = true;
            dialogSettings.ColorScheme = MetroDialogColorScheme.Accented;

            // check title
            if (bError)
                title = "Optimization Error";
            else
                title = "Optimization Information";

            // create display message
            dialogMessage = string.Format("{0}", errorMessage);

            // show dialog
            await DialogManager.ShowMessageAsync(mainWindow, title, dialogMessage, MessageDialogStyle.AffirmativeAndNegative, dialogSettings);
        }

        /// <summary>
        /// To show the MetroDialog
        /// </summary>
        private async void ShowRebootMessageDialog(string title, string rebootMessage, string countDownMessage, string buttonText)
        {
            // The countdown is 10 seconds; unlike the firmware panel, this one only closes the
            // dialog at the end and does not restart.
            string dialogMessage = string.Empty;
            string messageFormat = string.Empty;
            double totalInterval = 10;

            // check message
            if (string.IsNullOrEmpty(rebootMessage) || string.IsNullOrWhiteSpace(rebootMessage))
                return;
            if (string.IsNullOrEmpty(countDownMessage) || string.IsNullOrWhiteSpace(countDownMessage))
                return;

            // check input pamameter
            MetroWindow mainWindow = System.Windows.Window.GetWindow(this) as MetroWindow;
            if (null == mainWindow)
                return;

            // create display message
            messageFormat = string.Format("{0}{1}{2}", rebootMessage, Environment.NewLine, countDownMessage);
            dialogMessage = string.Format(messageFormat, TimeSpan.FromSeconds(totalInterval));

            // create settings
            MetroDialogSettings dialogSettings = new MetroDialogSettings();
            dialogSettings.NegativeButtonText = buttonText;
            dialogSettings.ColorScheme = MetroDialogColorScheme.Accented;

            // show progress dialog
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(mainWindow, title, dialogMessage, false, dialogSettings);
            controller.SetCancelable(true);

            // check status
            double i = 0;
            // The loop runs 11 ticks, i = 0 to 10; progress goes 0.0 to 1.0 in steps of 0.1 and
            // the time left goes from 10 down to 0 seconds.
            while (i <= totalInterval)
            {
                // update progress bar
                double progress = (i / 100.0) * 10;
                controller.SetProgress(progress);

                // update info message
                double remainingSeconds = totalInterval - i;
                dialogMessage = string.Format(messageFormat, TimeSpan.FromSeconds(remainingSeconds).ToString(@"hh\:mm\:ss"));
                controller.SetMessage(dialogMessage);

                // check user cancel
                if (controller.IsCanceled)
                    break;

                // delay
                i++;
                await System.Threading.Tasks.Task.Delay(1000);
            }

            // show result
            await System.Threading.Tasks.Task.Delay(2000);

            // close dialog
            await controller.CloseAsync();
        }
        #endregion
    }
}
