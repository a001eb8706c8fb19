using Norrano;
using Norrano.App;
using Norrano.ComputerSystemHardware.Storage;
using Norrano.ComputerSystemHardware.Storage.Controllers;
using Norrano.ComputerSystemHardware.Storage.FileSystem;
using Norrano.ComputerSystemHardware.Storage.HelperClasses;
using Norrano.Metro.Storage;
using Norrano.SystemManagement;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using SSDDashboard.MetroDialog;
using SSDDashboard.Utilities;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace SSDDashboard.Features
{
    /// <summary>
    /// UI content to show SSD firmware update information panel
    /// </summary>
    public partial class SSDFirmwareUpdatePanel
    {
        /// <summary>
        /// The SSD to update
        /// </summary>
        private GenericDiskDrive m_diskDrive;

        /// <summary>
        /// Constructor
        /// </summary>
        public SSDFirmwareUpdatePanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Firmware update background worker begining event
        /// </summary>
        public static readonly RoutedEvent DoWorkBeginingEvent = EventManager.RegisterRoutedEvent("DoWorkBegining", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SSDFirmwareUpdatePanel));
        public event RoutedEventHandler DoWorkBegining
        {
            add { this.AddHandler(DoWorkBeginingEvent, value); }
            remove { this.RemoveHandler(DoWorkBeginingEvent, value); }
        }

        public static readonly DependencyProperty UpdateButtonIsEnabledProperty = DependencyProperty.Register("UpdateButtonIsEnabled", typeof(bool), typeof(SSDFirmwareUpdatePanel), new UIPropertyMetadata(false));
        /// <summary>
        /// Update button is enabled or not
        /// </summary>
        public bool UpdateButtonIsEnabled
        {
            get { return (bool)GetValue(UpdateButtonIsEnabledProperty); }
            set { SetValue(UpdateButtonIsEnabledProperty, value); }
        }

        /// <summary>
        /// Firmware update background worker have been completed event
        /// </summary>
        public static readonly RoutedEvent DoWorkCompletedEvent = EventManager.RegisterRoutedEvent("DoWorkCompleted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SSDFirmwareUpdatePanel));
        public event RoutedEventHandler DoWorkCompleted
        {
            add { this.AddHandler(DoWorkCompletedEvent, value); }
            remove { this.RemoveHandler(DoWorkCompletedEvent, value); }
        }

        public static readonly DependencyProperty NewFirmwareBinaryRevisionProperty = DependencyProperty.Register("NewFirmwareBinaryRevision", typeof(string), typeof(SSDFirmwareUpdatePanel), new UIPropertyMetadata(string.Empty));
        /// <summary>
        /// New firmware version
        /// </summary>
        public string NewFirmwareBinaryRevision
        {
            get { return (string)GetValue(NewFirmwareBinaryRevisionProperty); }
            private set { SetValue(NewFirmwareBinaryRevisionProperty, value); }
        }

        public static readonly DependencyProperty NewFirmwareBinaryFilePathProperty = DependencyProperty.Register("NewFirmwareBinaryFilePath", typeof(string), typeof(SSDFirmwareUpdatePanel), new UIPropertyMetadata(string.Empty));
        /// <summary>
        /// New firmware binary file path
        /// </summary>
        public string NewFirmwareBinaryFilePath
        {
            get { return (string)GetValue(NewFirmwareBinaryFilePathProperty); }
            private set { SetValue(NewFirmwareBinaryFilePathProperty, value); }
        }

        #region Public Method
        /// <summary>
        /// To initialize device information
        /// </summary>
        /// <param name="targetDiskDrive">Target SSD device</param>
        /// <returns>True for success, otherwise return false</returns>
        public bool InitializeDevice(GenericDiskDrive targetDiskDrive)
        {
            // Holds the outcome reported to the caller; it stays false only when no drive is
            // given, and a missing firmware binary still counts as success.
            bool bRet = false;
            bool bUpdate = false;
            string newRev = string.Empty;
            string newFilePath = string.Empty;

            // initialize
            NewFirmwareBinaryRevision = string.Empty;
            NewFirmwareBinaryFilePath = string.Empty;
            UpdateButtonIsEnabled = false;

            // check input parameters
            if (null == targetDiskDrive)
                return bRet;

            // show information
            m_diskDrive = targetDiskDrive;
            // From here the drive is kept even when no newer binary is found, because the dialogs
            // use m_diskDrive.IdentifyDeviceData later.
            bRet = true;

            // init firmware binary file info
            bUpdate = FirmwareBinaryFileFinder.IsLatestExist(targetDiskDrive, out newRev, out newFilePath);
            // The Update button is enabled only when FirmwareBinaryFileFinder reports a newer
            // binary; the revision and path are stored whatever it returns.
            UpdateButtonIsEnabled = bUpdate;
            NewFirmwareBinaryRevision = newRev;
            NewFirmwareBinaryFilePath = newFilePath;

            // True here only means the drive was accepted; it says nothing about whether an update
            // is available.
            return bRet;
        }
        #endregion

        #region Protected Method
        /// <summary>
        /// To raise event
        /// </summary>
        protected void RaiseDoWorkBeginingEvent()
        {
            // The event bubbles, so a host anywhere above this panel can lock its own UI while the
            // update runs.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(DoWorkBeginingEvent);
            this.RaiseEvent(routedEventArgs);
        }

        /// <summary>
        /// To raise event
        /// </summary>
        protected void RaiseDoWorkCompletedEvent()
        {
            // Raised on completion whether the worker failed, was cancelled or succeeded, so the
            // host can always unlock its UI.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(DoWorkCompletedEvent);
            this.RaiseEvent(routedEventArgs);
        }
        #endregion

        #region Private Method
        /// <summary>
        /// On loaded event handler
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void SSDFirmwareUpdatePanel_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// On check application update button click event handler
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void ucDiskDriveFirmwareUpdatePanel_CheckAppUpdateButtonClick(object sender, RoutedEventArgs e)
        {
            // open web page
            Process.Start("https://www.vendor.example/Solid-State-Drive");
        }

        /// <summary>
        /// On update button click event handler
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void ucDiskDriveFirmwareUpdatePanel_UpdateButtonClick(object sender, RoutedEventArgs e)
        {
            string revision = string.Empty;
            string fileName = string.Empty;

            // check input parameters
            if (false == (sender is DiskDriveFirmwareUpdatePanel))
                return;

            // The path is checked again at click time because the file can be deleted after
            // InitializeDevice found it; without a file the click does nothing.
            fileName = NewFirmwareBinaryFilePath;
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrWhiteSpace(fileName) || false == System.IO.File.Exists(fileName))
                return;

            // A blank revision stops the warning dialog, which would otherwise show an empty
            // target version.
            revision = NewFirmwareBinaryRevision;
            if (string.IsNullOrEmpty(revision) || string.IsNullOrWhiteSpace(revision))
                return;

            ShowAndStartFirmwareUpdateBackgroundWorkerMessageDialog(revision);
        }

        /// <summary>
        /// To show the MetroDialog
        /// </summary>
        private async void ShowAndStartFirmwareUpdateBackgroundWorkerMessageDialog(string newFirmwareBinaryRevision)
        {
            // The dialog is not awaited for a result; the Run and Cancel handlers close it and
            // decide what happens next.
            FirmwareUpdateWarningDialog firmwareUpdateWarningDialog = null;

            // check input pamameter
            MetroWindow currentWindow = System.Windows.Window.GetWindow(this) as MetroWindow;
            // Dialogs need a MetroWindow host; inside any other window the click does nothing.
            if (null == currentWindow)
                return;

            // use the accented color scheme for the dialog
            currentWindow.MetroDialogOptions.ColorScheme = MetroDialogColorScheme.Accented;
            // The accented scheme is set on the window's shared dialog options before the dialog
            // is built, so it also applies to later dialogs on this window.
            firmwareUpdateWarningDialog = new FirmwareUpdateWarningDialog(currentWindow);
            // The dialog copies the panel's flow direction so right-to-left layouts carry over
            // into the dialog.
            if (firmwareUpdateWarningDialog.FlowDirection != this.FlowDirection)
                firmwareUpdateWarningDialog.FlowDirection = this.FlowDirection;
            // m_diskDrive is used without a null check; the Update button is enabled only
            // after InitializeDevice has set it.
            firmwareUpdateWarningDialog.InitializeInformation(m_diskDrive.IdentifyDeviceData, newFirmwareBinaryRevision);

            // register event handler
            firmwareUpdateWarningDialog.RunButtonClick += new RoutedEventHandler(FirmwareUpdateWarningDialog_RunButtonClick);
            // The handlers are attached to a new dialog on each click, so each dialog instance
            // gets exactly one pair.
            firmwareUpdateWarningDialog.CancelButtonClick += new RoutedEventHandler(FirmwareUpdateWarningDialog_CancelButtonClick);

            // show dialog
            await DialogManager.ShowMetroDialogAsync(currentWindow, firmwareUpdateWarningDialog);
        }

        /// <summary>
        /// On click event handler
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void FirmwareUpdateWarningDialog_RunButtonClick(object sender, RoutedEventArgs e)
        {
            // Sender must be the warning dialog itself, because that instance is what gets hidden.
            FirmwareUpdateWarningDialog sourceDialog = null;
            MetroWindow currentWindow = null;

            // check input parameters
            sourceDialog = (sender as FirmwareUpdateWarningDialog);
            if (null == sourceDialog)
                return;

            // check window instance
            currentWindow = System.Windows.Window.GetWindow(this) as MetroWindow;
            if (null == currentWindow)
                return;

            // close dialog
            DialogManager.HideMetroDialogAsync(currentWindow, sourceDialog);
            // The hide call is not awaited, so the progress bar and the worker start while the
            // dialog is still closing.
            ucDiskDriveFirmwareUpdatePanel.ShowContinuousProgressBar(true);

            // start firmware update background worker
            StartFirmwareUpdateBackgroundWorker(NewFirmwareBinaryFilePath);
        }

        /// <summary>
        /// On click event handler
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void FirmwareUpdateWarningDialog_CancelButtonClick(object sender, RoutedEventArgs e)
        {
            FirmwareUpdateWarningDialog sourceDialog = null;
            MetroWindow currentWindow = null;

            // check input parameters
            sourceDialog = (sender as FirmwareUpdateWarningDialog);
            if (null == sourceDialog)
                return;

            // check window instance
            currentWindow = System.Windows.Window.GetWindow(this) as MetroWindow;
            if (null == currentWindow)
                return;

            // close dialog
            DialogManager.HideMetroDialogAsync(currentWindow, sourceDialog);
            // Cancel only closes the dialog and hides the bar; no worker has been started at this
            // point.
            ucDiskDriveFirmwareUpdatePanel.ShowContinuousProgressBar(false);
        }

        /// <summary>
        /// To start the firmware update background worker
        /// </summary>
        /// <param name="newFirmwareBinaryFilePath">New firmware binary file path</param>
        private void StartFirmwareUpdateBackgroundWorker(string newFirmwareBinaryFilePath)
        {
            // check need to process or not
            if (null == m_diskDrive)
                return;

            // raise event to notify client to lock function ui area
            RaiseDoWorkBeginingEvent();

            // start background worker
            FirmwareUpdateBackgroundWorker backgroundWorker = new FirmwareUpdateBackgroundWorker();
            // The file path is read again from the property here, not taken from the value checked
            // when the button was clicked.
            backgroundWorker.NewFirmwareBinaryFilePath = newFirmwareBinaryFilePath;
            // A new worker is made for every update, so completion handlers never pile up on one
            // instance.
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
            // The drive object goes to the worker as its argument; the binary path goes through
            // the property set above.
            backgroundWorker.RunWorkerAsync(m_diskDrive);
        }

        /// <summary>
        /// Firmware update background worker completed event handler
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The completion handler runs after the worker ends; it must unlock the UI before any
            // dialog appears.
            string title = string.Empty;
            string reboot = string.Empty;
            string countDownMessage = string.Empty;
            string btn = string.Empty;

            // raise event to notify the UI element
            RaiseDoWorkCompletedEvent();

            // close window to restore user operation
            if (ucDiskDriveFirmwareUpdatePanel.IsContinuousProgressBarVisible())
                ucDiskDriveFirmwareUpdatePanel.ShowContinuousProgressBar(false);

            // check error
            if (null != e.Error)
            {
                // On failure the message is shown and no restart is offered.
                ShowMessageDialog("Firmware Update", true, e.Error.Message);
                return;
            }

            // check userstate
            if (false == e.Cancelled)
            {
                // The restart countdown is offered only on success; on cancel nothing is shown.
                FirmwareUpdateTextFinder.ReadDialogText(this, ShowTextTypes.Close, out title, out reboot, out countDownMessage, out btn);
                ShowRebootMessageDialog(title, reboot, countDownMessage, btn);
            }
        }

        /// <summary>
        /// To show the MetroDialog
        /// </summary>
        /// <param name="title">Dialog title</param>
        /// <param name="bError">True for error, otherwise infomration</param>
        /// <param name="errorMessage">Error or information message</param>
        private async void ShowMessageDialog(string title, bool bError, string errorMessage)
        {
            // Errors get the title "<title> Error", other messages "<title> Information".
            string dialogTitle;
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
                dialogTitle = string.Format("{0} Error", title);
            else
                dialogTitle = string.Format("{0} Information", title);

            // create display message
            dialogMessage = string.Format("{0}", errorMessage);

            // show dialog
            await DialogManager.ShowMessageAsync(mainWindow, dialogTitle, dialogMessage, MessageDialogStyle.AffirmativeAndNegative, dialogSettings);
        }

        /// <summary>
        /// To show the MetroDialog
        /// </summary>
        private async void ShowRebootMessageDialog(string title, string rebootMessage, string countDownMessage, string buttonText)
        {
            // The countdown length is 10 seconds and the loop below counts the same 10.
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
            // The first message shows TimeSpan's default form, e.g. 00:00:10; later ones use
            // hh:mm:ss.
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
            // This loop runs for i = 0 to 10, 11 ticks; progress is i/10, going 0.0, 0.1 up to
            // 1.0, and the time left goes from 10 down to 0 seconds.
            while (i <= totalInterval)
            {
                // update progress bar
                double progress = (i / 100.0) * 10;
                controller.SetProgress(progress);

                // update info message
                double remainingSeconds = totalInterval - i;
                // For example, i = 3 shows 00:00:07.
                dialogMessage = string.Format(messageFormat, TimeSpan.FromSeconds(remainingSeconds).ToString(@"hh\:mm\:ss"));
                controller.SetMessage(dialogMessage);

                // check user cancel
                if (controller.IsCanceled)
                    break;

                // delay
                i++;
                // Ticks are one second apart, so the whole countdown takes about 11 seconds before
                // the 2-second pause.
                await System.Threading.Tasks.Task.Delay(1000);
            }

            // show result
            await System.Threading.Tasks.Task.Delay(2000);

            // close dialog
            await controller.CloseAsync();

            // restart computer
            ComputerControl computerControl = new ComputerControl();
            // The true argument is passed to ShutDown after the dialog closes; this is reached
            // whether or not the user cancelled.
            computerControl.ShutDown(true);
        }

        /// <summary>
        /// Retrieve Norrano App version from Manager Center
        /// </summary>
        /// <param name="applicationName">Application path</param>
        /// <param name="pApplicationVersion">Application version</param>
        private void RetrieveAppVersion(string applicationName, out string pApplicationVersion)
        {
            AppCenterSubprogram productInfo = null;

            // initialize
            pApplicationVersion = "B18.1214.1";

            // check input parameters
            if (string.IsNullOrEmpty(applicationName) || string.IsNullOrWhiteSpace(applicationName))
                return;

            // read application information from manager center
            AppCenterRegistry appCenterRegistry = new AppCenterRegistry();
            // The product info can come back null; in that case the fallback version is kept.
            appCenterRegistry.ReadInfo(applicationName, out productInfo);
            if (null == productInfo)
                return;

            // check version
            if (string.IsNullOrEmpty(productInfo.Version) || string.IsNullOrWhiteSpace(productInfo.Version))
                return;

            pApplicationVersion = productInfo.Version;
        }
        #endregion
    }
}
