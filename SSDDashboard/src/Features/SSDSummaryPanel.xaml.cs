/*
 * Summarizes one drive in an inner panel: identity, features, health, temperature, power-on time,
 * endurance and, for the Gigastorage bus, average erase count. InitializeDevice(drive) fills
 * everything once under m_diskDriveObjectLocker and sets the drive that a DispatcherTimer rereads
 * every VAL_DEFAULT_SCANTIME seconds. The parameterless overload drops the drive and shows blank
 * values. The timer is created in the constructor, started on Loaded and stopped on Unloaded. Each
 * tick stops the timer, reads SMART under the same lock, updates temperature, endurance, health
 * text and power-on time through the Show methods, and starts the timer again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Norrano;
using Norrano.Metro;
using Norrano.Metro.Storage;
using Norrano.ComputerSystemHardware.Storage;
using Norrano.ComputerSystemHardware.Storage.Controllers;

namespace SSDDashboard.Features
{
    /// <summary>
    /// Interaction logic for SSDSummaryPanel.xaml
    /// </summary>
    public partial class SSDSummaryPanel : UserControl
    {

        #region Constant(s)

        private const int VAL_MAX_WAIT_TIME = 2000;
        /// <summary>
        /// Seconds between refreshes, used as the timer interval.
        /// </summary>
        private const int VAL_DEFAULT_SCANTIME = 3;

        #endregion

        #region Field(s)

        private GenericDiskDrive m_diskDrive;
        /// <summary>
        /// Created once from the constructor. The tick handler stops it during each read and starts
        /// it again afterward.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer m_hardwareMonitorDispatcherTimer;
        /// <summary>
        /// Guards m_diskDrive between InitializeDevice and the refresh tick.
        /// </summary>
        private Object m_diskDriveObjectLocker;

        #endregion

        #region Property(s)

        /// <summary>
        /// Set to true on the first Loaded; nothing in this class sets it back to false.
        /// </summary>
        public bool HasLoaded
        {
            get;
            protected set;
        }

        public StorageBusInterfaceTypes BusInterface
        {
            get;
            protected set;
        }

        #endregion

        /// <summary>
        /// The locker and fields are set up, and the timer created, before the Loaded handler is
        /// attached, so StartTimer finds a timer when Loaded arrives.
        /// </summary>
        public SSDSummaryPanel()
        {
            InitializeComponent();

            this.m_diskDrive = null;
            this.m_hardwareMonitorDispatcherTimer = null;
            this.m_diskDriveObjectLocker = new Object();
            this.HasLoaded = false;
            this.BusInterface = StorageBusInterfaceTypes.Undefined;

            this.InitHardwareMonitorTimer();

            this.Loaded += SSDSummaryPanel_Loaded;
            this.Unloaded += SSDSummaryPanel_Unloaded;
        }

        /// <summary>
        /// Returns false for null, and true without refreshing when the same drive, by Equals, is
        /// set again. For a new drive the whole fill runs inside the lock the tick also takes, and
        /// the result is always true.
        /// </summary>
        public bool InitializeDevice(GenericDiskDrive targetDiskDrive)
        {
            bool bResult = false;
            List<SmartAttribute> smartAttrs = null;

            float endurance = 0;
            int powerOnTime = 0;
            int eraseCount = 0;

            List<String> logicalDrives = null;

            float temperature = 0;
            String healthText = string.Empty;

            bool bHasTemperatureSensor = false;

            if (targetDiskDrive == null)
            {
                return bResult;
            }

            if (this.m_diskDrive != null && this.m_diskDrive.Equals(targetDiskDrive))
            {
                // The same target, No need more UI init.
                bResult = true;
                return bResult;
            }

            //Lock this.m_diskDrive, start
            lock (this.m_diskDriveObjectLocker)
            {
                // Starting UI refresh.
                this.m_diskDrive = targetDiskDrive;
                bResult = true;

                logicalDrives = new List<string>();
                this.m_diskDrive.GetLogicalDrives(ref logicalDrives);

                this.ucDiskDriveSummaryPanel.InitializeDiskSummary(this.m_diskDrive.IdentifyDeviceData, logicalDrives);

                smartAttrs = new List<SmartAttribute>();
                // Read once; every parse below uses this same list.
                targetDiskDrive.ReadSmart(ref smartAttrs);

                endurance = 0;
                powerOnTime = 0;
                eraseCount = 0;

                // Each parse below writes 0 on failure, so values from the previously shown drive
                // are cleared.
                if (SmartAttributeConverter.ParsePowerOnTime(targetDiskDrive.BusInterface, smartAttrs, out powerOnTime))
                {
                    this.ucDiskDriveSummaryPanel.SmartPowerOnTimeValue = powerOnTime;
                }
                else
                {
                    this.ucDiskDriveSummaryPanel.SmartPowerOnTimeValue = 0;
                }

                if (SmartAttributeConverter.ParseEndurance(targetDiskDrive, smartAttrs, ref endurance))
                {
                    this.ucDiskDriveSummaryPanel.SmartEnduranceValue = endurance;
                }
                else
                {
                    this.ucDiskDriveSummaryPanel.SmartEnduranceValue = 0;
                }

                this.ucDiskDriveSummaryPanel.SmartEnduranceVisibility = Visibility.Collapsed; //always collapsed, current FW has read clocking issue

                // Only the Gigastorage bus shows the erase-count row. It is made visible here and
                // filled, with 0 when the parse fails.
                if (targetDiskDrive.BusInterface == StorageBusInterfaceTypes.Gigastorage)
                {
                    if (this.ucDiskDriveSummaryPanel.SmartAverageEraseCountVisibility != Visibility.Visible)
                    {
                        this.ucDiskDriveSummaryPanel.SmartAverageEraseCountVisibility = Visibility.Visible;
                    }

                    if (SmartAttributeConverter.ParseAverageEraseCount(targetDiskDrive.ControllerVendor, targetDiskDrive.BusInterface, smartAttrs, out eraseCount))
                    {
                        this.ucDiskDriveSummaryPanel.SmartAverageEraseCountValue = eraseCount;
                    }
                    else
                    {
                        this.ucDiskDriveSummaryPanel.SmartAverageEraseCountValue = 0;
                    }
                }
                else
                {
                    // In this branch the bus is not Gigastorage, so the condition is false and the
                    // row is collapsed.
                    this.ucDiskDriveSummaryPanel.SmartAverageEraseCountVisibility = (targetDiskDrive.BusInterface == StorageBusInterfaceTypes.Gigastorage) ? Visibility.Visible : Visibility.Collapsed;
                }

                this.ucDiskDriveSummaryPanel.InitializeFeatureSummary(this.m_diskDrive.IdentifyDeviceData);

                // Health text is taken from the endurance variable whether or not ParseEndurance
                // succeeded.
                this.RetrieveHealthStatusText(endurance, out healthText);
                // The same sensor-count test decides on each tick whether temperature is
                // refreshed.
                bHasTemperatureSensor = (this.m_diskDrive.TemperatureSensorCount > 0);
                this.ucDiskDriveSummaryPanel.InitializeHealthSummary(false, endurance, healthText, bHasTemperatureSensor);

                temperature = 0;
                if (SmartAttributeConverter.ParseTemperature(this.m_diskDrive.BusInterface, smartAttrs, ref temperature))
                {
                    this.ucDiskDriveSummaryPanel.TemperatureValue = temperature;
                }
                else
                {
                    this.ucDiskDriveSummaryPanel.TemperatureValue = 0;
                }

            }
            //Lock this.m_diskDrive, end

            return bResult;
        }

        /// <summary>
        /// Resets the summary to an empty identify record: health 100, a temperature sensor assumed
        /// present, and every counter at 0. The drive is dropped, so the tick no longer refreshes
        /// it and selecting it again fills the summary anew.
        /// </summary>
        public bool InitializeDevice()
        {
            bool bResult = true; // Deafult return value.

            CommonIdentifyData newIdentify = null;
            float healthyValue = 100;
            string healthText = string.Empty;

            // Only the drive swap takes the lock; the blank values are written outside it.
            lock (this.m_diskDriveObjectLocker)
            {
                this.m_diskDrive = null;
            }

            // A new CommonIdentifyData is passed to both the disk and feature summaries in place
            // of read identify data.
            newIdentify = new CommonIdentifyData();
            this.ucDiskDriveSummaryPanel.InitializeDiskSummary(newIdentify);

            this.ucDiskDriveSummaryPanel.SmartAverageEraseCountValue = 0;

            this.ucDiskDriveSummaryPanel.SmartEnduranceValue = 0;

            this.ucDiskDriveSummaryPanel.SmartPowerOnTimeValue = 0;

            this.ucDiskDriveSummaryPanel.InitializeFeatureSummary(newIdentify);

            // 100 is passed as endurance, so the health text is the one StorageEnduranceRule gives
            // for that value.
            this.RetrieveHealthStatusText(healthyValue, out healthText);
            this.ucDiskDriveSummaryPanel.InitializeHealthSummary(false, healthyValue, healthText, true);

            this.ucDiskDriveSummaryPanel.TemperatureValue = 0;

            return bResult;

        }

        /// <summary>
        /// Does nothing when the timer is missing or already running. It is called from Loaded and
        /// can also be called from outside.
        /// </summary>
        public void StartTimer()
        {
            if (this.m_hardwareMonitorDispatcherTimer == null)
            {
                return;
            }

            if (this.m_hardwareMonitorDispatcherTimer.IsEnabled)
            {
                return;
            }

            this.StartHardwareMonitorTimer();
        }

        public void StopTimer()
        {
            this.StopHardwareMonitorTimer();
        }

        #region Temperature Methods

        /// <summary>
        /// Writes the parsed temperature only when it differs from the shown one, and 0 when the
        /// parse fails.
        /// </summary>
        private void ShowTemperatureValue(StorageBusInterfaceTypes sourceBusInterface, List<SmartAttribute> sourceSmartAttributes)
        {
            float temperatureValue = 0;

            if (SmartAttributeConverter.ParseTemperature(sourceBusInterface, sourceSmartAttributes, ref temperatureValue))
            {
                if (this.ucDiskDriveSummaryPanel.TemperatureValue != temperatureValue)
                {
                    this.ucDiskDriveSummaryPanel.TemperatureValue = temperatureValue;
                }
            }
            else
            {
                this.ucDiskDriveSummaryPanel.TemperatureValue = 0;
            }

        }

        #endregion

        #region Endurance Methods

        /// <summary>
        /// On success, updates both the estimated lifetime and the SMART endurance values, each
        /// only when changed. It replaces the health text when it differs, ignoring case under the
        /// invariant culture. On failure only EstimatedLifetimeValue is zeroed, and SMART endurance
        /// and health text keep their previous values.
        /// </summary>
        private void ShowEnduranceValue(GenericDiskDrive sourceDiskDrive, List<SmartAttribute> sourceSmartAttributes)
        {
            float enduranceValue = 0;

            if (SmartAttributeConverter.ParseEndurance(sourceDiskDrive, sourceSmartAttributes, ref enduranceValue))
            {
                if (this.ucDiskDriveSummaryPanel.EstimatedLifetimeValue != enduranceValue)
                {
                    this.ucDiskDriveSummaryPanel.EstimatedLifetimeValue = enduranceValue;
                }

                if (this.ucDiskDriveSummaryPanel.SmartEnduranceValue != enduranceValue)
                {
                    this.ucDiskDriveSummaryPanel.SmartEnduranceValue = enduranceValue;
                }

                string healthTxt;
                this.RetrieveHealthStatusText(enduranceValue, out healthTxt);

                if (string.Compare(this.ucDiskDriveSummaryPanel.HealthText, healthTxt, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                {
                    this.ucDiskDriveSummaryPanel.HealthText = healthTxt;
                }
            }
            else
            {
                this.ucDiskDriveSummaryPanel.EstimatedLifetimeValue = 0;
            }
        }

        #endregion

        #region Power On Time Methods

        /// <summary>
        /// Same pattern for power-on time: assign only when changed, and 0 when the parse fails.
        /// </summary>
        private void ShowPowerOnTimeValue(StorageBusInterfaceTypes sourceBusInterface, List<SmartAttribute> sourceSmartAttributes)
        {
            int smartPowerOnTime = 0;

            if (SmartAttributeConverter.ParsePowerOnTime(sourceBusInterface, sourceSmartAttributes, out smartPowerOnTime))
            {
                if (this.ucDiskDriveSummaryPanel.SmartPowerOnTimeValue != smartPowerOnTime)
                {
                    this.ucDiskDriveSummaryPanel.SmartPowerOnTimeValue = smartPowerOnTime;
                }

            }
            else
            {
                this.ucDiskDriveSummaryPanel.SmartPowerOnTimeValue = 0;
            }
        }

        #endregion

        /// <summary>
        /// The timer is started on every Loaded, so refreshing resumes when the panel is loaded
        /// again after Unloaded stopped it.
        /// </summary>
        private void SSDSummaryPanel_Loaded(object sender, RoutedEventArgs e)
        {
            if (!this.HasLoaded)
            {
                this.HasLoaded = true;
            }

            this.StartTimer();
        }

        private void SSDSummaryPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            this.StopTimer();
        }

        #region HardwareMonitor Timer Methods

        /// <summary>
        /// The null guard keeps a second call from creating another timer and attaching a second
        /// Tick handler.
        /// </summary>
        private void InitHardwareMonitorTimer()
        {
            if (this.m_hardwareMonitorDispatcherTimer == null)
            {
                this.m_hardwareMonitorDispatcherTimer = new System.Windows.Threading.DispatcherTimer();
                this.m_hardwareMonitorDispatcherTimer.Interval = TimeSpan.FromSeconds(VAL_DEFAULT_SCANTIME);
                this.m_hardwareMonitorDispatcherTimer.Tick += new EventHandler(HardwareMonitorDispatcherTimer_Tick);
            }

        }

        private void StartHardwareMonitorTimer()
        {
            if (this.m_hardwareMonitorDispatcherTimer == null)
            {
                return;
            }

            if (!this.m_hardwareMonitorDispatcherTimer.IsEnabled)
            {
                this.m_hardwareMonitorDispatcherTimer.Start();
            }
        }

        private void StopHardwareMonitorTimer()
        {
            if (this.m_hardwareMonitorDispatcherTimer == null)
            {
                return;
            }

            if (this.m_hardwareMonitorDispatcherTimer.IsEnabled)
            {
                this.m_hardwareMonitorDispatcherTimer.Stop();
            }
        }

        /// <summary>
        /// False when no timer exists; otherwise whether it is running.
        /// </summary>
        private bool CheckRunning4HardwareMonitorTimer()
        {
            if (this.m_hardwareMonitorDispatcherTimer == null)
            {
                return false;
            }

            return this.m_hardwareMonitorDispatcherTimer.IsEnabled;
        }

        /// <summary>
        /// The timer is stopped while SMART is read and started again afterward, so a slow read
        /// cannot stack ticks. If no drive is set, the timer is started again without a read, so
        /// a drive set later is refreshed.
        /// </summary>
        private void HardwareMonitorDispatcherTimer_Tick(object sender, EventArgs e)
        {
            System.Windows.Threading.DispatcherTimer dispatcherTimer = null;
            List<SmartAttribute> smartAttrs = null;

            // A sender other than a DispatcherTimer leaves without stopping or starting any timer.
            dispatcherTimer = sender as System.Windows.Threading.DispatcherTimer;
            if (dispatcherTimer == null)
            {
                return;
            }

            dispatcherTimer.Stop();

            //Lock this.m_diskDrive, start
            lock (this.m_diskDriveObjectLocker)
            {
                if (this.m_diskDrive == null)
                {
                    dispatcherTimer.Start();
                    return;
                }

                smartAttrs = new List<SmartAttribute>();
                this.m_diskDrive.ReadSmart(ref smartAttrs);
                // An empty read changes nothing on screen; the timer is still restarted below.
                if (smartAttrs.Count > 0)
                {
                    // Temperature is refreshed only for drives reporting a sensor, as in
                    // InitializeDevice.
                    if (this.m_diskDrive.TemperatureSensorCount > 0)
                    {
                        this.ShowTemperatureValue(this.m_diskDrive.BusInterface, smartAttrs);
                    }

                    this.ShowEnduranceValue(this.m_diskDrive, smartAttrs);

                    this.ShowPowerOnTimeValue(this.m_diskDrive.BusInterface, smartAttrs);

                    smartAttrs.Clear();
                }

                // An exception from the read or the Show methods skips this restart and leaves the
                // timer stopped until StartTimer runs again.
                dispatcherTimer.Start();
            }
            //Lock this.m_diskDrive, end
        }

        #endregion

        /// <summary>
        /// Maps endurance to a health level with StorageEnduranceRule.ToLevel and looks up the text
        /// for that level on this control; the Unknown start value is always replaced.
        /// </summary>
        private void RetrieveHealthStatusText(float sourceEndurance, out string destinationText)
        {
            StorageHealthLevels healthLvl = StorageHealthLevels.Unknown;

            healthLvl = StorageEnduranceRule.ToLevel(sourceEndurance);

            SSDDashboard.Utilities.SummaryTextFinder.ReadHealthStatusText(this, healthLvl, out destinationText);
        }

    }
}
