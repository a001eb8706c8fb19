/*
 * Hosts the main dashboard window. At first load it shows a storage scan dialog and keeps the
 * drives it returns, sorted by physical address. After a short timer it fills the drive menu with
 * cloned identify data. Picking a drive sets which features the feature menu offers, and clicking
 * a feature loads one of five panels, each created on first use, into MainContentPanelGrid for the
 * selected drive index. Accent color, app theme and language are applied through the MahApps.Metro
 * ThemeManager and a multi-language resource; setting AccentColor goes through a
 * dependency-property callback that restyles the application. Three of the panels disable both
 * menus while they work, and a system suspend closes the window.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using SSDDashboard.Utilities;
using SSDDashboard.Themes;
using SSDDashboard.MetroDialog;
using SSDDashboard.Features;

using Norrano.App;
using Norrano.MultiLanguage;
using Norrano.Globalization;
using Norrano.SkinColor;
using Norrano.ComputerSystemHardware.Storage;
using Norrano.ComputerSystemHardware.Storage.Controllers;

using MahApps.Metro;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;

using Microsoft.Win32;
using Norrano.Metro.Storage;

namespace SSDDashboard
{
    using SSDDashboard.Properties;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        #region Private constant fields
        /// <summary>
        /// Application name that RetrieveAppVersion looks up when ShowAppVersion fills the version
        /// text block.
        /// </summary>
        private const string REG_PROJECT_NAME = "SSDToolBox";
        private const string STR_MESSAGEBOX_TITLE = "SSD Tool Box";
        private const string STR_MESSAGEBOX_TITLE2 = "SSD Tool Box";

        private const int VAL_POWER_RESUME_WAIT_TIME = 5000;
        /// <summary>
        /// Delay in milliseconds, here 1000, that StartRefreshSSDNavigatorDispatcherTimer waits
        /// after a scan completes before the drive menu is refreshed.
        /// </summary>
        private const int VAL_CHANGE_SCENE_WAIT_TIME = 1000;

        private const int VAL_QUICKLY_CHANGE_SCENE_WAIT_TIME = 500;

        /// <summary>
        /// Resource file name given to every MultiLanguageResource created in this window, always
        /// together with the languageXmlDataProvider key.
        /// </summary>
        private const string STR_LANGUAGE_FILE_NAME = "SSDDashboard.xml";
        #endregion

        #region Private fields
        /// <summary>
        /// Created once by InitLanguageResource. It stays null in design mode or if that creation
        /// throws, and RetrieveFlowDirection then falls back to left-to-right.
        /// </summary>
        private Norrano.MultiLanguage.MultiLanguagePath m_cultureManager;
        /// <summary>
        /// Created once in InitAccentColorChangedEventHandler and not replaced afterwards.
        /// </summary>
        private Norrano.SkinColor.GuiSkinInfo m_themeManager;

        /// <summary>
        /// Drives from the last completed scan, ordered by IdentifyDeviceData.PhysicalAddress; an
        /// index selected in the drive menu is used as an index into this list. It is null only
        /// when the constructor returned early in design mode.
        /// </summary>
        private List<GenericDiskDrive> m_diskDrives;
        /// <summary>
        /// Each panel is created on first use by its Load method and then kept, so later drive
        /// selections re-initialize the same instance instead of building a new one.
        /// </summary>
        private SSDSummaryPanel m_ssdSummaryPanel;
        private SSDSmartPanel m_ssdSmartPanel;
        private SSDSecureErasePanel m_ssdSecureErasePanel;
        private SSDOptimizationPanel m_ssdOptimizationPanel;
        private SSDFirmwareUpdatePanel m_ssdFirmwareUpdatePanel;
        #endregion
        /// <summary>
        /// ProductType defaults to Unknown and is set to SSD only for Norrano drives.
        /// </summary>
        public readonly static DependencyProperty ProductTypeProperty = DependencyProperty.Register("ProductType", typeof(StorageProductTypes), typeof(MainWindow), new UIPropertyMetadata(StorageProductTypes.Unknown));
        /// <summary>
        /// Default is Orange. Each change of the effective value runs OnAccentColorChanged, which
        /// re-applies the application accent through ChangeSkinEx.
        /// </summary>
        public readonly static DependencyProperty AccentColorProperty = DependencyProperty.Register("AccentColor",
                                                                                                    typeof(Norrano.SkinColor.GuiAccentColors),
                                                                                                    typeof(MainWindow),
                                                                                                    new UIPropertyMetadata(GuiAccentColors.Orange, OnAccentColorChanged));

        /// <summary>
        /// Create an new instance of MainWindwow class.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // Initialize fields
            m_cultureManager = null;
            m_themeManager = null;
            m_diskDrives = null;
            m_ssdSummaryPanel = null;
            m_ssdSmartPanel = null;
            m_ssdSecureErasePanel = null;
            m_ssdOptimizationPanel = null;
            m_ssdFirmwareUpdatePanel = null;

            // initialize properties
            HasLoaded = false;
            // Orange equals the registered default, so this assignment does not change the
            // effective value and does not run OnAccentColorChanged.
            AccentColor = GuiAccentColors.Orange;
            AppTheme = AppThemeTypes.Light;
            ProductType = StorageProductTypes.Unknown;

            // check if in design mode
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                // In the designer the window stops here, so m_diskDrives stays null and no event
                // handlers, theme or language resources are set up.
                return;
            }

            // initialize storage status context service
            m_diskDrives = new List<GenericDiskDrive>();

            // initialize event handles
            this.InitEventHandlers();

            // initialize resource
            this.InitGuiResource();
        }

        #region Properties
        /// <summary>
        /// Check if the windows has loaded
        /// </summary>
        public bool HasLoaded
        {
            // Set once by MainWindow_Loaded, so a repeated Loaded event does not start a second
            // scan or version lookup.
            get;
            protected set;
        }

        public GuiAccentColors AccentColor
        {
            get
            {
                return (GuiAccentColors)GetValue(AccentColorProperty);
            }

            set
            {
                SetValue(AccentColorProperty, value);
            }
        }

        /// <summary>
        /// Plain property with no change notification. ChangeAppTheme uses it to skip re-applying a
        /// theme that is already current, so it has to match what ThemeManager last applied.
        /// </summary>
        public AppThemeTypes AppTheme
        {
            get;
            set;
        }

        /// <summary>
        /// Backed by ProductTypeProperty. The manufacturer-based InitGuiResource overload writes
        /// it, giving SSD for the manufacturer case named in its switch and Unknown for every other
        /// manufacturer.
        /// </summary>
        public StorageProductTypes ProductType
        {
            get
            {
                return (StorageProductTypes)GetValue(ProductTypeProperty);
            }

            set
            {
                SetValue(ProductTypeProperty, value);
            }
        }

        #endregion

        #region  Initialization
        /// <summary>
        /// Initialize event handlers.
        /// </summary>
        private void InitEventHandlers()
        {
            // Loaded queues the first storage scan and the version display; see MainWindow_Loaded.
            Loaded += MainWindow_Loaded;
            Dispatcher.ShutdownStarted += Dispatcher_ShutdownStarted;
            // SystemEvents handlers are static events. They hold a reference to this window until
            // they are removed, which Dispatcher_ShutdownStarted does.
            SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
            SystemEvents.UserPreferenceChanged += SystemEvents_UserPreferenceChanged;
        }

        /// <summary>
        /// Initialize Gui resource.
        /// </summary>
        private void InitGuiResource()
        {
            // initialzie parameters.
            GuiAccentColors newAccentColor = GuiAccentColors.Orange;
            AppThemeTypes newAppTheme = AppThemeTypes.Light;
            MotherboardProductTypes newMotherboardProductType = MotherboardProductTypes.Unknown;

            // The out values start as Orange, Light and Unknown, but
            // InitAccentColorChangedEventHandler overwrites them with Orange, Light and
            // X570Series. AccentColor and AppTheme already hold Orange and Light, so ChangeSkin
            // and ChangeAppTheme return at once on this first pass, and only ChangeAppGlowBrush
            // and InitLanguageResource change anything. An exception skips the remaining steps and
            // is only written to the console.
            try
            {
                // handle accent color changed.
                this.InitAccentColorChangedEventHandler(out newAccentColor, out newAppTheme, out newMotherboardProductType);

                // change window icon.
                this.ChangeWindowIcon(newAccentColor);

                // change skin color.
                this.ChangeSkin(newAccentColor);

                // change image resource
                if (newAccentColor == GuiAccentColors.Orange)
                {
                    this.ChangeImageResource(newAccentColor);
                }

                // change window theme.
                this.ChangeAppTheme(newAppTheme);

                // change window brush color
                this.ChangeAppGlowBrush(newMotherboardProductType);

                // initialize language resource
                this.InitLanguageResource();
            }
            catch (Exception ex)
            { System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Initialize Gui resource.
        /// </summary>
        private void InitGuiResource(StorageManufacturers backgroundStyle)
        {
            // Maps the manufacturer to a look: the manufacturer case named in the switch gets the
            // Orange accent and the SSD product type, and all others get Blue and Unknown. Each
            // value is written only when it differs. The accent goes through ChangeSkin on the
            // dispatcher, which sets AccentColor and so restyles the application through
            // OnAccentColorChanged.
            switch (backgroundStyle)
            {
                case StorageManufacturers.Norrano:

                    if (AccentColor != GuiAccentColors.Orange)
                    {
                        // Dispatcher.Invoke runs ChangeSkin synchronously when called on the
                        // window's thread and marshals to that thread otherwise, so this method
                        // can also be called from a worker thread.
                        Dispatcher.Invoke(new AppAccentColorChangedEventHandler(ChangeSkin), GuiAccentColors.Orange);
                    }
                    if (ProductType != StorageProductTypes.SSD)
                    {
                        ProductType = StorageProductTypes.SSD;
                    }
                    break;

                default:
                    if (AccentColor != GuiAccentColors.Blue)
                    {
                        Dispatcher.Invoke(new AppAccentColorChangedEventHandler(ChangeSkin), GuiAccentColors.Blue);
                    }
                    if (ProductType != StorageProductTypes.Unknown)
                    {
                        ProductType = StorageProductTypes.Unknown;
                    }
                    break;
            }
        }

        /// <summary>
        /// Passes a feature-menu choice to the matching panel loader, along with the flow direction
        /// for the current language. Feature values outside the five handled cases, such as None,
        /// leave the content area as it is.
        /// </summary>
        private void LoadUserControl(StorageControllerFeatureTypes newAppFeature)
        {
            FlowDirection userInterfaceFlowDirection = FlowDirection.LeftToRight;
            RetrieveFlowDirection(out userInterfaceFlowDirection);
            switch (newAppFeature)
            {
                case StorageControllerFeatureTypes.QuickView:
                    LoadSummaryUserControl(userInterfaceFlowDirection);
                    break;

                case StorageControllerFeatureTypes.Smart:
                    LoadSmartUserControl(userInterfaceFlowDirection);
                    break;

                case StorageControllerFeatureTypes.SecureErase:
                    LoadSecureEraseUserControl(userInterfaceFlowDirection);
                    break;

                case StorageControllerFeatureTypes.Optimization:
                    LoadOptimizationUserControl(userInterfaceFlowDirection);
                    break;

                case StorageControllerFeatureTypes.UpdateFirmware:
                    this.LoadFirmwareUpdateUserControl(userInterfaceFlowDirection);
                    break;
            }
        }

        /// <summary>
        /// Unlike the other loaders, this one shows the summary panel even when there are no drives
        /// or the index is past the end of the list; the panel is then initialized without a
        /// device. The grid gets a bottom margin of 2 here, against 40 for the other panels. On any
        /// exception the content area is emptied rather than left with a half-prepared panel.
        /// </summary>
        private void LoadSummaryUserControl(FlowDirection userInterfaceFlowDirection)
        {
            int selectedIndex = 0;

            // A negative index means the drive menu has no selection, so nothing is loaded and the
            // current panel stays.
            if (this.ucNavigationDiskDriveMenuBar.SelectedIndex < 0)
            {
                return;
            }

            selectedIndex = this.ucNavigationDiskDriveMenuBar.SelectedIndex;
            try
            {
                if (m_ssdSummaryPanel == null)
                {
                    this.m_ssdSummaryPanel = new SSDSummaryPanel();
                }

                // When m_diskDrives is null the summary panel keeps whatever device it was last
                // initialized with.
                if (this.m_diskDrives != null)
                {
                    if (this.m_diskDrives.Count != 0 && selectedIndex < this.m_diskDrives.Count)
                    {
                        // The drive menu index is used directly as the list index. Example: with
                        // three drives and index 1, the panel is given the second drive in
                        // physical-address order.
                        this.m_ssdSummaryPanel.InitializeDevice(this.m_diskDrives[selectedIndex]);
                    }
                    else
                    {
                        this.m_ssdSummaryPanel.InitializeDevice();
                    }
                }

                if (this.m_ssdSummaryPanel.FlowDirection != userInterfaceFlowDirection)
                {
                    this.m_ssdSummaryPanel.FlowDirection = userInterfaceFlowDirection;
                }

                // MainContentPanelGrid holds one panel at a time. ShowScanStorageDialog and the
                // language handler read Children[0] as the current panel, so the grid is emptied
                // before the new panel is added.
                if (this.MainContentPanelGrid.Children.Count > 0)
                {
                    this.MainContentPanelGrid.Children.Clear();
                }

                this.MainContentPanelGrid.Margin = new Thickness(0, 0, 0, 2);
                this.MainContentPanelGrid.Children.Add(this.m_ssdSummaryPanel);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                this.MainContentPanelGrid.Children.Clear();
            }
        }

        /// <summary>
        /// Loads the SMART panel for the selected drive. A negative index, a null or empty list, or
        /// an index past the end of m_diskDrives returns before the content area is touched, so
        /// whatever panel was shown stays.
        /// </summary>
        private void LoadSmartUserControl(FlowDirection userInterfaceFlowDirection)
        {
            int selectedIndex = 0;

            if (this.ucNavigationDiskDriveMenuBar.SelectedIndex < 0)
            {
                return;
            }

            selectedIndex = this.ucNavigationDiskDriveMenuBar.SelectedIndex;
            if (this.m_diskDrives == null || this.m_diskDrives.Count == 0 || selectedIndex >= this.m_diskDrives.Count)
            {
                return;
            }

            try
            {
                if (this.m_ssdSmartPanel == null)
                {
                    this.m_ssdSmartPanel = new SSDSmartPanel();
                }
                // The panel is re-initialized on every load, even when it is reused, so it always
                // reflects the drive selected now.
                this.m_ssdSmartPanel.InitializeDevice(this.m_diskDrives[selectedIndex]);
                if (this.m_ssdSmartPanel.FlowDirection != userInterfaceFlowDirection)
                {
                    this.m_ssdSmartPanel.FlowDirection = userInterfaceFlowDirection;
                }

                if (this.MainContentPanelGrid.Children.Count > 0)
                {
                    this.MainContentPanelGrid.Children.Clear();
                }

                this.MainContentPanelGrid.Margin = new Thickness(0, 0, 0, 40);
                this.MainContentPanelGrid.Children.Add(this.m_ssdSmartPanel);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                this.MainContentPanelGrid.Children.Clear();
            }
        }

        /// <summary>
        /// Same flow as the SMART loader with one addition: the begin and completed events are
        /// hooked only when the panel is first created, so re-initializing it for another drive
        /// does not subscribe the handlers a second time.
        /// </summary>
        private void LoadSecureEraseUserControl(FlowDirection userInterfaceFlowDirection)
        {
            int selectedIndex = 0;

            if (this.ucNavigationDiskDriveMenuBar.SelectedIndex < 0)
            {
                return;
            }

            selectedIndex = this.ucNavigationDiskDriveMenuBar.SelectedIndex;
            if (this.m_diskDrives == null || this.m_diskDrives.Count == 0 || selectedIndex >= this.m_diskDrives.Count)
            {
                return;
            }

            try
            {
                if (this.m_ssdSecureErasePanel == null)
                {
                    this.m_ssdSecureErasePanel = new SSDSecureErasePanel();
                    // While the panel's operation runs, both navigation menus are disabled, so the
                    // drive or the feature cannot be switched during the operation.
                    this.m_ssdSecureErasePanel.DoWorkBegining += this.SSDSecureErasePanel_DoWorkBegining;
                    this.m_ssdSecureErasePanel.DoWorkCompleted += this.SSDSecureErasePanel_DoWorkCompleted;
                }

                this.m_ssdSecureErasePanel.InitializeDevice(this.m_diskDrives[selectedIndex]);
                if (this.m_ssdSecureErasePanel.FlowDirection != userInterfaceFlowDirection)
                {
                    this.m_ssdSecureErasePanel.FlowDirection = userInterfaceFlowDirection;
                }

                if (this.MainContentPanelGrid.Children.Count > 0)
                {
                    this.MainContentPanelGrid.Children.Clear();
                }

                this.MainContentPanelGrid.Margin = new Thickness(0, 0, 0, 40);
                this.MainContentPanelGrid.Children.Add(this.m_ssdSecureErasePanel);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                this.MainContentPanelGrid.Children.Clear();
            }
        }

        /// <summary>
        /// Shared by the secure erase, optimization and firmware update panels. Together with
        /// DoWorkCompleted it only toggles IsEnabled on the two menus, so the menus become usable
        /// again only when the panel raises DoWorkCompleted.
        /// </summary>
        private void SSDSecureErasePanel_DoWorkBegining(object sender, RoutedEventArgs e)
        {
            this.ucNavigationDiskDriveMenuBar.IsEnabled = false;
            this.ucNavigationFeatureMenuBar.IsEnabled = false;
        }

        private void SSDSecureErasePanel_DoWorkCompleted(object sender, RoutedEventArgs e)
        {
            this.ucNavigationDiskDriveMenuBar.IsEnabled = true;
            this.ucNavigationFeatureMenuBar.IsEnabled = true;
        }

        /// <summary>
        /// Loads the optimization panel with the same index checks as the SMART loader. It uses the
        /// secure erase panel's begin and completed handlers to lock the menus while it works.
        /// </summary>
        private void LoadOptimizationUserControl(FlowDirection userInterfaceFlowDirection)
        {
            int selectedIndex = 0;

            if (this.ucNavigationDiskDriveMenuBar.SelectedIndex < 0)
            {
                return;
            }

            selectedIndex = this.ucNavigationDiskDriveMenuBar.SelectedIndex;
            if (this.m_diskDrives == null || this.m_diskDrives.Count == 0 || selectedIndex >= this.m_diskDrives.Count)
            {
                return;
            }

            try
            {
                if (this.m_ssdOptimizationPanel == null)
                {
                    this.m_ssdOptimizationPanel = new SSDOptimizationPanel();
                    this.m_ssdOptimizationPanel.DoWorkBegining += this.SSDSecureErasePanel_DoWorkBegining;
                    this.m_ssdOptimizationPanel.DoWorkCompleted += this.SSDSecureErasePanel_DoWorkCompleted;
                }

                this.m_ssdOptimizationPanel.InitializeDevice(this.m_diskDrives[selectedIndex]);
                if (this.m_ssdOptimizationPanel.FlowDirection != userInterfaceFlowDirection)
                {
                    this.m_ssdOptimizationPanel.FlowDirection = userInterfaceFlowDirection;
                }

                if (this.MainContentPanelGrid.Children.Count > 0)
                {
                    this.MainContentPanelGrid.Children.Clear();
                }

                this.MainContentPanelGrid.Margin = new Thickness(0, 0, 0, 40);
                this.MainContentPanelGrid.Children.Add(this.m_ssdOptimizationPanel);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                this.MainContentPanelGrid.Children.Clear();
            }
        }

        /// <summary>
        /// Loads the firmware update panel with the same index checks and menu locking as the
        /// optimization loader. UcNavigationDiskDriveMenuBar_SelectionChanged removes
        /// UpdateFirmware from the offered features when FirmwareBinaryFileFinder finds no latest
        /// firmware for the drive.
        /// </summary>
        private void LoadFirmwareUpdateUserControl(FlowDirection userInterfaceFlowDirection)
        {
            int selectedIndex = 0;

            if (this.ucNavigationDiskDriveMenuBar.SelectedIndex < 0)
            {
                return;
            }

            selectedIndex = this.ucNavigationDiskDriveMenuBar.SelectedIndex;
            if (this.m_diskDrives == null || this.m_diskDrives.Count == 0 || selectedIndex >= this.m_diskDrives.Count)
            {
                return;
            }

            try
            {
                if (this.m_ssdFirmwareUpdatePanel == null)
                {
                    this.m_ssdFirmwareUpdatePanel = new SSDFirmwareUpdatePanel();
                    this.m_ssdFirmwareUpdatePanel.DoWorkBegining += this.SSDSecureErasePanel_DoWorkBegining;
                    this.m_ssdFirmwareUpdatePanel.DoWorkCompleted += this.SSDSecureErasePanel_DoWorkCompleted;
                }

                this.m_ssdFirmwareUpdatePanel.InitializeDevice(this.m_diskDrives[selectedIndex]);
                if (this.m_ssdFirmwareUpdatePanel.FlowDirection != userInterfaceFlowDirection)
                {
                    this.m_ssdFirmwareUpdatePanel.FlowDirection = userInterfaceFlowDirection;
                }

                if (this.MainContentPanelGrid.Children.Count > 0)
                {
                    this.MainContentPanelGrid.Children.Clear();
                }

                this.MainContentPanelGrid.Margin = new Thickness(0, 0, 0, 40);
                this.MainContentPanelGrid.Children.Add(this.m_ssdFirmwareUpdatePanel);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                this.MainContentPanelGrid.Children.Clear();
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Runs the first-load work only once, guarded by HasLoaded.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (!this.HasLoaded)
            {
                this.HasLoaded = true;
                // The scan dialog and version display are queued on the dispatcher at Normal
                // priority instead of running inside the Loaded handler, so they start after this
                // handler has returned.
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(() =>
                    {
                        // show scanning storage progress dialog
                        ShowScanStorageDialog();

                        ShowAppVersion();
                    }));
            }
        }

        /// <summary>
        /// Removes the two static SystemEvents subscriptions when the dispatcher shuts down.
        /// Closing the window alone does not remove them.
        /// </summary>
        private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            SystemEvents.PowerModeChanged -= SystemEvents_PowerModeChanged;
            SystemEvents.UserPreferenceChanged -= SystemEvents_UserPreferenceChanged;
        }

        /// <summary>
        /// Only Suspend has an effect, and it closes the window. Resume and StatusChange are only
        /// logged, so nothing here rescans the drives after a wake.
        /// </summary>
        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            System.Console.WriteLine("SystemEvents_PowerModeChanged: enter");
            switch (e.Mode)
            {

                case Microsoft.Win32.PowerModes.Suspend:
                    System.Console.WriteLine("\tPowerModes.Suspend");

                    // terminate the application...
                    this.Close();
                    break;

                case Microsoft.Win32.PowerModes.Resume:
                    System.Console.WriteLine("\tPowerModes.Resume");
                    break;

                case Microsoft.Win32.PowerModes.StatusChange:
                    System.Console.WriteLine("\tPowerModes.StatusChange");
                    break;
            }
        }

        private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
        }

        /// <summary>
        /// Event handler for button ChangeAccentColorButton.Click event.
        /// </summary>
        /// <param name="sender">The object which raised this event.</param>
        /// <param name="e">The RoutedEventArgs represents the routed event's state data for each individual event arg.</param>
        private void ChangeAccentColorButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = null;
            GuiAccentColors newAccentColor = GuiAccentColors.Orange;

            button = sender as Button;
            if (button == null)
            {
                return;
            }

            // Toggles the accent: Blue becomes Orange, and any other value, including Orange, Red
            // or Green, becomes Blue. The button background is set as well, and assigning
            // AccentColor at the end runs OnAccentColorChanged, which restyles the application.
            SolidColorBrush newBrush = null;
            if (AccentColor == GuiAccentColors.Blue)
            {
                newAccentColor = GuiAccentColors.Orange;
                newBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 100, 255));

            }
            else
            {
                newAccentColor = GuiAccentColors.Blue;
                newBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 100, 0));
            }

            if (button.Background != newBrush)
            {
                button.Background = newBrush;
            }
            AccentColor = newAccentColor;
        }

        /// <summary>
        /// Execute metro dialog to show scanning storage progress.
        /// </summary>
        private async void ShowScanStorageDialog()
        {
            // Builds a new dialog on every call, both at first load and on each rescan click, and
            // hooks its completion handler, which hides the dialog and takes the scanned drives.
            // The method is async void, so callers continue as soon as it reaches the await.
            ScanStorageDialog scanStorageDialog = null;

            FlowDirection userInterfaceFlowDirection = FlowDirection.LeftToRight;

            // Window.GetWindow on this window returns the window itself. If the cast to
            // MetroWindow gives null, the method ends without showing a dialog.
            MetroWindow metroWindow = Window.GetWindow(this) as MetroWindow;
            if (metroWindow == null)
            {
                return;
            }

            metroWindow.MetroDialogOptions.ColorScheme = MetroDialogColorScheme.Accented;
            scanStorageDialog = new ScanStorageDialog(metroWindow);
            scanStorageDialog.Unloaded += this.ScanStorageDialog_Unloaded;
            scanStorageDialog.OperationCompleted += this.ScanStorageDialog_OperationCompleted;


            // The dialog takes the flow direction of the panel currently shown, so it matches the
            // visible content. When the content area is empty, the direction comes from the
            // language settings instead.
            if (this.MainContentPanelGrid.Children.Count > 0)
            {
                userInterfaceFlowDirection = (this.MainContentPanelGrid.Children[0] as UserControl).FlowDirection;
            }
            else
            {
                this.RetrieveFlowDirection(out userInterfaceFlowDirection);
            }

            if (scanStorageDialog.FlowDirection != userInterfaceFlowDirection)
            {
                scanStorageDialog.FlowDirection = userInterfaceFlowDirection;
            }

            // The await ends once the dialog is shown. The scan result arrives later through
            // OperationCompleted.
            await metroWindow.ShowMetroDialogAsync(scanStorageDialog);
        }

        /// <summary>
        /// Event handler for metro dialog unloaded event.
        /// </summary>
        /// <param name="sender">The object which raised this event.</param>
        /// <param name="e">The RoutedEventArgs represents the routed event's state data for each individual event arg.</param>
        private void ScanStorageDialog_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Event handler for operation completed event.
        /// </summary>
        /// <param name="sender">The object which raised this event.</param>
        /// <param name="e">The RoutedEventArgs represents the routed event's state data for each individual event arg.</param>
        private void ScanStorageDialog_OperationCompleted(object sender, RoutedEventArgs e)
        {
            ScanStorageDialog scanStorageDialog = null;
            MetroWindow metroWindow = null;
            System.ComponentModel.RunWorkerCompletedEventArgs userEventArgs = null;

            List<GenericDiskDrive> driveList = null;

            scanStorageDialog = sender as ScanStorageDialog;
            if (scanStorageDialog == null)
            {
                return;
            }

            metroWindow = Window.GetWindow(this) as MetroWindow;
            if (metroWindow == null)
            {
                return;
            }

            // The dialog is hidden before the result is checked, so it closes even when the scan
            // returns no usable list. The hide call is not awaited.
            metroWindow.HideMetroDialogAsync(scanStorageDialog);

            // The scan result arrives as a RunWorkerCompletedEventArgs carried in OriginalSource,
            // and its Result must be a List<GenericDiskDrive>. Otherwise the method returns before
            // m_diskDrives is cleared, so the list and the menu stay as they were.
            userEventArgs = e.OriginalSource as System.ComponentModel.RunWorkerCompletedEventArgs;
            if (userEventArgs == null)
            {
                return;
            }

            driveList = userEventArgs.Result as List<GenericDiskDrive>;
            if (driveList == null)
            {
                return;
            }

            // The old list is cleared even when the new scan returned no drives. In that case
            // m_diskDrives stays as the emptied list and the menu is refreshed with no entries.
            if (m_diskDrives.Count > 0)
            {
                m_diskDrives.Clear();
            }

            if (driveList.Count > 0)
            {
                // The sorted copy replaces the list instead of refilling it, so the order depends
                // on physical address and not on the order the scan returned. Example: drives
                // returned with addresses 2, 0 and 1 are stored as 0, 1, 2, and menu index 0 then
                // refers to address 0.
                m_diskDrives = driveList.OrderBy(o => o.IdentifyDeviceData.PhysicalAddress).ToList();
            }

            // The drive menu is refreshed only after the VAL_CHANGE_SCENE_WAIT_TIME delay, not
            // immediately.
            this.StartRefreshSSDNavigatorDispatcherTimer();
        }

        /// <summary>
        /// Each call creates its own timer, and the tick handler stops the timer that raised it, so
        /// each timer fires once.
        /// </summary>
        private void StartRefreshSSDNavigatorDispatcherTimer()
        {
            DispatcherTimer refreshSSDNavigatorDispatcherTimer = new DispatcherTimer();
            refreshSSDNavigatorDispatcherTimer.Tick += this.RefreshSSDNavigatorDispatcherTimer_Tick;
            refreshSSDNavigatorDispatcherTimer.Interval = TimeSpan.FromMilliseconds(VAL_CHANGE_SCENE_WAIT_TIME);
            refreshSSDNavigatorDispatcherTimer.Start();
        }

        private void RefreshSSDNavigatorDispatcherTimer_Tick(object sender, EventArgs e)
        {
            DispatcherTimer dispatcherTimer = null;

            List<CommonIdentifyData> cloneData = null;

            dispatcherTimer = sender as DispatcherTimer;
            if (dispatcherTimer == null)
            {
                return;
            }

            // Stopping on the first tick makes the timer a one-shot delay.
            dispatcherTimer.Stop();

            cloneData = new List<CommonIdentifyData>();
            if (this.m_diskDrives != null || this.m_diskDrives.Count > 0)
            {
                for (int idx = 0; idx < this.m_diskDrives.Count; idx++)
                {
                    cloneData.Add((CommonIdentifyData)this.m_diskDrives[idx].IdentifyDeviceData.Clone());
                }
            }
            this.ucNavigationDiskDriveMenuBar.InitializeDeviceInfo(cloneData);
        }

        private void UcNavigationDiskDriveMenuBar_SelectionChanged(object sender, RoutedEventArgs e)
        {
            DiskDriveSelectionChangedRoutedEventArgs userEventArgs = null;

            StorageControllerFeatureTypes newFeatureFlag = StorageControllerFeatureTypes.None;
            StorageControllerFeatureTypes newFeatureSelection = StorageControllerFeatureTypes.None;
            bool hasLatestExist = false;

            // Handled stays false unless the event comes from the drive menu with the expected
            // argument type, so events from other sources keep routing.
            e.Handled = false;
            if (!(sender is NavigationDiskDriveMenuBar))
            {
                return;
            }

            userEventArgs = e as DiskDriveSelectionChangedRoutedEventArgs;
            if (userEventArgs == null)
            {
                return;
            }

            e.Handled = true;

            // A negative selection means no drive is selected, and one beyond the list is a stale
            // index from before a rescan whose menu refresh is still pending. The feature menu is
            // reset to QuickView and no panel is loaded.
            if (userEventArgs.NewSelection < 0 || userEventArgs.NewSelection >= this.m_diskDrives.Count)
            {
                this.ucNavigationFeatureMenuBar.FeatureFlag = StorageControllerFeatureTypes.QuickView;
                this.ucNavigationFeatureMenuBar.FeatureSelection = StorageControllerFeatureTypes.QuickView;
                return;
            }

            // NewSelection is used as an index into m_diskDrives. The menu bar is filled from
            // clones of this list in the same order, so its indices line up with the list's
            // indices.
            newFeatureFlag = this.m_diskDrives[userEventArgs.NewSelection].IdentifyDeviceData.FeatureFlag;

            // When no latest firmware is found for the drive, UpdateFirmware is removed from the
            // offered features. Example: flags QuickView|Smart|UpdateFirmware become
            // QuickView|Smart, and flags without UpdateFirmware pass through unchanged.
            hasLatestExist = SSDDashboard.Utilities.FirmwareBinaryFileFinder.IsLatestExist(this.m_diskDrives[userEventArgs.NewSelection]);
            if (!hasLatestExist)
            {
                if (newFeatureFlag.HasFlag(StorageControllerFeatureTypes.UpdateFirmware))
                {
                    newFeatureFlag = this.m_diskDrives[userEventArgs.NewSelection].IdentifyDeviceData.FeatureFlag & ~StorageControllerFeatureTypes.UpdateFirmware;
                }
            }

            this.ucNavigationFeatureMenuBar.FeatureFlag = newFeatureFlag;
            // When the drive offers any feature, the current feature choice is kept across drive
            // changes. If no feature was chosen yet, QuickView is used.
            if (this.ucNavigationFeatureMenuBar.FeatureFlag != StorageControllerFeatureTypes.None)
            {
                if (this.ucNavigationFeatureMenuBar.FeatureSelection != StorageControllerFeatureTypes.None)
                {
                    newFeatureSelection = this.ucNavigationFeatureMenuBar.FeatureSelection;
                }
                else
                {
                    newFeatureSelection = StorageControllerFeatureTypes.QuickView;
                }

                // Resetting the selection to None first means the assignment below always changes
                // the value, even when the same feature is chosen again for the new drive.
                if (this.ucNavigationFeatureMenuBar.FeatureSelection != StorageControllerFeatureTypes.None)
                {
                    this.ucNavigationFeatureMenuBar.FeatureSelection = StorageControllerFeatureTypes.None;
                }

                // A kept UpdateFirmware choice falls back to QuickView when the newly selected
                // drive has no latest firmware. Both branches then assign the resulting selection.
                if (newFeatureSelection == StorageControllerFeatureTypes.UpdateFirmware)
                {
                    if (!hasLatestExist)
                    {
                        newFeatureSelection = StorageControllerFeatureTypes.QuickView;
                    }

                    this.ucNavigationFeatureMenuBar.FeatureSelection = newFeatureSelection;
                }
                else
                {
                    this.ucNavigationFeatureMenuBar.FeatureSelection = newFeatureSelection;
                }
            }
            else
            {
                // A drive that reports no features leaves the feature menu with no selection.
                this.ucNavigationFeatureMenuBar.FeatureSelection = StorageControllerFeatureTypes.None;
            }
        }

        /// <summary>
        /// Each rescan shows a new scan dialog. Its completion replaces m_diskDrives and refreshes
        /// the drive menu after the timer delay.
        /// </summary>
        private void UcNavigationDiskDriveMenuBar_RescanButtonClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is NavigationDiskDriveMenuBar))
            {
                return;
            }

            // execute scan storage progress dialog
            ShowScanStorageDialog();
        }

        /// <summary>
        /// The click carries the chosen feature in NewFeatureFlag, which picks the panel to load
        /// for the drive currently selected in the drive menu.
        /// </summary>
        private void ucNavigationFeatureMenuBar_FeatureButtonClick(object sender, RoutedEventArgs e)
        {
            DiskDriveFeatureButtonClickRoutedEventArgs userEventArgs = null;

            if (!(sender is NavigationFeatureMenuBar))
            {
                return;
            }

            userEventArgs = e as DiskDriveFeatureButtonClickRoutedEventArgs;
            if (userEventArgs == null)
            {
                return;
            }

            this.LoadUserControl(userEventArgs.NewFeatureFlag);
        }
        #endregion      
        
        #region About control
        /// <summary>
        /// Fills the version text block with the version found by RetrieveAppVersion and makes it
        /// visible if it was hidden.
        /// </summary>
        private void ShowAppVersion()
        {
            string applicationVersion = string.Empty;
            this.RetrieveAppVersion(REG_PROJECT_NAME, out applicationVersion);
            this.ucAPPVersionTextBlock.VersionText = applicationVersion;
            if (this.ucAPPVersionTextBlock.Visibility != Visibility.Visible)
            {
                this.ucAPPVersionTextBlock.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The version comes from the first source that gives a non-blank value: the entry
        /// AppCenterRegistry reads under the given name, then the assembly attributes through
        /// RetrieveAppAssemblyFileVersion. A blank name returns the built-in default string without
        /// checking either source.
        /// </summary>
        private void RetrieveAppVersion(string applicationName, out string pApplicationVersion)
        {
            pApplicationVersion = "B18.1214.1";
            if (string.IsNullOrWhiteSpace(applicationName))
            {
                return;
            }

            AppCenterSubprogram rSubprogram = null;

            AppCenterRegistry appCenterRegistry = new AppCenterRegistry();
            appCenterRegistry.ReadInfo(applicationName, out rSubprogram);

            if (rSubprogram != null && !string.IsNullOrWhiteSpace(rSubprogram.Version))
            {
                pApplicationVersion = rSubprogram.Version;
                return;
            }

            this.RetrieveAppAssemblyFileVersion(out pApplicationVersion);
        }

        /// <summary>
        /// Tries the file version attribute (reformatted), then the informational version, then the
        /// version in the assembly name. If anything throws, the catch leaves the value set before
        /// the try in place.
        /// </summary>
        private void RetrieveAppAssemblyFileVersion(out string pApplicationVersion)
        {
            pApplicationVersion = "B18.1214.1";
            try
            {
                Assembly asm = Assembly.GetExecutingAssembly();

                var fileVersionAttrs = asm.GetCustomAttribute<AssemblyFileVersionAttribute>();
                if (fileVersionAttrs != null && !string.IsNullOrEmpty(fileVersionAttrs.Version))
                {
                    pApplicationVersion = this.ConvertFileVersionToCustomFormat(fileVersionAttrs.Version);
                    return;
                }

                var infoVersionAttrs = asm.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
                if (infoVersionAttrs != null && !string.IsNullOrEmpty(infoVersionAttrs.InformationalVersion))
                {
                    pApplicationVersion = infoVersionAttrs.InformationalVersion;
                    return;
                }

                pApplicationVersion = asm.GetName().Version.ToString();
            }
            catch
            {
            }
        }

        private string ConvertFileVersionToCustomFormat(string fileVersion)
        {
            string[] parts = fileVersion.Split('.');
            if (parts.Length < 4)
                return fileVersion;

            string major = parts[0];
            string minor = parts[1].PadLeft(2, '0');
            string build = parts[2].PadLeft(2, '0');
            string revision = parts[3];

            return $"B{major}.{minor}{build}.{revision}";
        }

        #endregion
        /// <summary>
        /// Initialize the skin information and return the default skin settings.
        /// </summary>
        /// <param name="pAccentColor">Specify to receive the retrieved accent color.</param>
        /// <param name="pAppTheme">Specify to receive the retrieved appp theme.</param>
        /// <param name="pMotherboardProductType">Specify to receive the retrieved motherboard product type.</param>
        private void InitAccentColorChangedEventHandler(out GuiAccentColors pAccentColor, out AppThemeTypes pAppTheme, out MotherboardProductTypes pMotherboardProductType)
        {

            // The out values are the same, Orange, Light and X570Series, whether creating
            // GuiSkinInfo succeeds or throws. The only other effect is creating m_themeManager
            // once.
            pAccentColor = GuiAccentColors.Orange;
            pAppTheme = AppThemeTypes.Light;
            pMotherboardProductType = MotherboardProductTypes.X570Series;

            try
            {
                if (m_themeManager == null)
                {
                    this.m_themeManager = new GuiSkinInfo();
                }
            }
            catch (Exception ex)
            {
                Norrano.Diagnostics.DebugConsole.WriteLine(ex, EventLogEntryType.Error);
                pAccentColor = GuiAccentColors.Orange;
                pAppTheme = AppThemeTypes.Light;
                pMotherboardProductType = MotherboardProductTypes.X570Series;
            }
        }
        
        #region Change Skin
        private void ChangeImageResource(GuiAccentColors newAccentColor)
        { 
        }
        /// <summary>
        /// Sets the Blue accent, then the Blue window icon, in that order.
        /// </summary>
        private void ChangeSkin()
        {
            this.ChangeSkin(GuiAccentColors.Blue);
            this.ChangeWindowIcon(GuiAccentColors.Blue);
        }

        /// <summary>
        /// Writes AccentColor only when the value differs. The write itself restyles the
        /// application, through the OnAccentColorChanged callback and ChangeSkinEx.
        /// </summary>
        private void ChangeSkin(GuiAccentColors newAccentColor)
        {
            if (this.AccentColor == newAccentColor)
            {
                return;
            }

            this.AccentColor = newAccentColor;
        }

        /// <summary>
        /// Maps the accent to a ThemeManager accent name, using Blue for Blue and any unlisted
        /// value, and finds that accent in ThemeManager.Accents. If its name already matches the
        /// current AccentColor text, nothing changes. Otherwise the application switches to the new
        /// accent while keeping the detected theme (Item1), and AccentColor is set, which also runs
        /// OnAccentColorChanged.
        /// </summary>
        private void ChangeSkinOrg(GuiAccentColors newAccentColor)
        {
            string accentColorName = string.Empty;
            GuiAccentColors rNewAccentColor = GuiAccentColors.Blue;

            if (this.AccentColor == newAccentColor)
            {
                return;
            }

            rNewAccentColor = newAccentColor;
            switch (newAccentColor)
            {
                case GuiAccentColors.Orange:
                    accentColorName = "Orange";
                    break;

                case GuiAccentColors.Red:
                    accentColorName = "Red";
                    break;

                case GuiAccentColors.Green:
                    accentColorName = "Green";
                    break;

                case GuiAccentColors.Blue:
                default:
                    accentColorName = "Blue";
                    rNewAccentColor = GuiAccentColors.Blue;
                    break;
            }

            try
            {
                Accent currentAccent = null;
                foreach (Accent item in ThemeManager.Accents)
                {
                    if (string.Compare(item.Name, accentColorName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                    {
                        currentAccent = item;
                        break;
                    }
                }

                string accentName = this.AccentColor.ToString();

                string currentAccentName = currentAccent.Name;
                if (string.Compare(accentName, currentAccentName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    return;
                }

                var appStyle = ThemeManager.DetectAppStyle(Application.Current);
                var accent = ThemeManager.GetAccent(accentColorName);
                ThemeManager.ChangeAppStyle(Application.Current,
                                            accent,
                                            appStyle.Item1);
                this.AccentColor = rNewAccentColor;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Applies the accent to the whole application without comparing it to the current value.
        /// The enum is mapped to an accent name, Blue for Blue and any unlisted value, and
        /// ThemeManager.ChangeAppStyle swaps the accent while keeping the theme detected from the
        /// running application (Item1). Failures are only written to the console.
        /// </summary>
        private void ChangeSkinEx(GuiAccentColors newAccentColor)
        {
            string accentColorName = string.Empty;
            StringComparison stringComparison = StringComparison.InvariantCultureIgnoreCase;
            switch (newAccentColor)
            {
                case GuiAccentColors.Orange:
                    accentColorName = "Orange";
                    break;

                case GuiAccentColors.Red:
                    accentColorName = "Red";
                    break;

                case GuiAccentColors.Green:
                    accentColorName = "Green";
                    break;

                case GuiAccentColors.Blue:
                default:
                    accentColorName = "Blue";
                    break;
            }

            try
            {
                Accent currentAccent = null;
                foreach (Accent item in ThemeManager.Accents)
                {
                    if (string.Compare(item.Name, accentColorName, stringComparison) == 0)
                    {
                        currentAccent = item;
                        break;
                    }
                }

                var appStyle = ThemeManager.DetectAppStyle(Application.Current);
                var accent = ThemeManager.GetAccent(accentColorName);
                ThemeManager.ChangeAppStyle(Application.Current,
                                            accent,
                                            appStyle.Item1);

            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        private void ChangeWindowIcon(GuiAccentColors newAccentColor)
        {
        }

        private void ChangeUserControl(GuiAccentColors newAccentColor)
        {
        }

        private void ChangeUserControl(AppThemeTypes newAppThemeType)
        {
        }

        private void ChangeUserControl(string newLanguageCode)
        {
        }

        /// <summary>
        /// Returns early when the requested theme is already the stored AppTheme. Otherwise the
        /// enum name is looked up as a ThemeManager theme and applied together with the accent
        /// detected from the application (Item2), so only the theme changes. AppTheme is stored
        /// before the ThemeManager calls, so it already holds the new value if those calls throw.
        /// </summary>
        private void ChangeAppTheme(AppThemeTypes newAppTheme)
        {
            if (this.AppTheme == newAppTheme)
            {
                return;
            }

            try
            {
                string appTheme = newAppTheme.ToString();
                if (string.IsNullOrEmpty(appTheme) || string.IsNullOrWhiteSpace(appTheme))
                {
                    return;
                }

                this.AppTheme = newAppTheme;
                var appStyle = ThemeManager.DetectAppStyle(Application.Current);
                var theme = ThemeManager.GetAppTheme(appTheme);
                ThemeManager.ChangeAppStyle(Application.Current, 
                                            appStyle.Item2,
                                            theme);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Event handler for AccentColor changed event.
        /// </summary>
        /// <param name="sender">The object which raised this event.</param>
        /// <param name="e">The GuiAccentColorChangedEventArgs represents the Accent color changed event's state data for each individual event arg.</param>
        private void HandleAccentColorChanged(object sender, GuiAccentColorChangedEventArgs e)
        {
            GuiAccentColors newAccentColor = GuiAccentColors.Blue;

            newAccentColor = e.AccentColor;
            // Queues the change at Normal priority. If the accent differs, the queued action runs
            // the skin, icon and user-control updates in that order through Dispatcher.Invoke.
            // Exceptions are logged to the debug console and do not escape the queued action.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    try
                    {
                        if (this.AccentColor == newAccentColor)
                        {
                            return;
                        }

                        this.Dispatcher.Invoke(new AppAccentColorChangedEventHandler(this.ChangeSkin), newAccentColor);
                        this.Dispatcher.Invoke(new AppAccentColorChangedEventHandler(this.ChangeWindowIcon), newAccentColor);
                        this.Dispatcher.Invoke(new AppAccentColorChangedEventHandler(this.ChangeUserControl), newAccentColor);
                    }
                    catch (Exception ex)
                    {
                        Norrano.Diagnostics.DebugConsole.WriteLine(ex, EventLogEntryType.Error);
                    }
                }));
        }

        /// <summary>
        /// Event handler for AppTheme changed event.
        /// </summary>
        /// <param name="sender">The object which raised this event.</param>
        /// <param name="e">The GuiAppThemeChangedEventArgs represents the AppTheme changed event's state data for each individual event arg.</param>
        private void HandleGuiAppThemeChanged(object sender, GuiAppThemeChangedEventArgs e)
        {
            AppThemeTypes newAppTheme = AppThemeTypes.Dark;

            newAppTheme = e.AppTheme;

            // Same pattern as HandleAccentColorChanged, for the theme: the work is queued, skipped
            // when the theme is unchanged, and otherwise updates the theme and then the user
            // controls.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Action(() =>
            {
                try
                {
                    if (this.AppTheme == newAppTheme)
                    {
                        return;
                    }

                    this.Dispatcher.Invoke(new AppThemeChangedEventHandler(this.ChangeAppTheme), newAppTheme);
                    this.Dispatcher.Invoke(new AppThemeChangedEventHandler(this.ChangeUserControl), newAppTheme);
                }
                catch (Exception ex)
                {
                    Norrano.Diagnostics.DebugConsole.WriteLine(ex, EventLogEntryType.Error);
                }
            }));
        }

        /// <summary>
        /// Called from the AccentColor property callback. It runs ChangeSkinEx through the window's
        /// dispatcher, which executes it synchronously when already on that thread.
        /// </summary>
        private void HandleOnAccentColorChanged(GuiAccentColors newAccentColor)
        {
            this.Dispatcher.Invoke(new AppAccentColorChangedEventHandler(this.ChangeSkinEx), newAccentColor);
        }
        #endregion
        #region Generic methods
        /// <summary>
        /// Static callback registered with AccentColorProperty. WPF calls it after the effective
        /// value changes, and it passes the new value on to the window instance.
        /// </summary>
        private static void OnAccentColorChanged(System.Windows.DependencyObject obj,
                                              DependencyPropertyChangedEventArgs args)
        {
            MainWindow mainWindow = null;
            GuiAccentColors newAccentColor = GuiAccentColors.Blue;

            mainWindow = obj as MainWindow;
            if (mainWindow == null)
            {
                return;
            }

            newAccentColor = (GuiAccentColors)args.NewValue;
            mainWindow.HandleOnAccentColorChanged(newAccentColor);
        }
        #endregion

        #region  Multi language resource.
        /// <summary>
        /// Change brush color
        /// </summary>
        /// <param name="newMotherboardProductType"></param>
        private void ChangeAppGlowBrush(Norrano.SkinColor.MotherboardProductTypes newMotherboardProductType)
        {
            // The glow brushes change only for the X570Series product type, which is the value
            // InitAccentColorChangedEventHandler returns. The brush is looked up by
            // AppColorThemeFinder and used for both the active and the inactive glow.
            Brush windowGlowBrush = null;

            if (newMotherboardProductType == MotherboardProductTypes.X570Series)
            {
                windowGlowBrush = AppColorThemeFinder.FindWindowGlowBrush(this, newMotherboardProductType, true);

                this.GlowBrush = windowGlowBrush;
                this.NonActiveGlowBrush = windowGlowBrush;
            }
        }

        /// <summary>
        /// Initialize multilanguage resource context.
        /// </summary>
        private void InitLanguageResource()
        {
            // initialize parameters
            string isoLanguageName = string.Empty;

            // Runs at most once. A culture manager that already exists means the language was set
            // up, and later changes arrive through its MultiLanguageChanged event.
            if (m_cultureManager != null)
            {
                return;
            }

            try
            {
                this.m_cultureManager = new MultiLanguagePath();
                this.m_cultureManager.MultiLanguageChanged += this.HandleMultiLanguageChanged;
                this.m_cultureManager.GetLanguage(out isoLanguageName);
                // For English ("eng", compared without case) no language resource is loaded. Any
                // other language loads the resource now.
                if (string.Compare(isoLanguageName, "eng", true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                {
                    this.LoadLanguageResource();
                }
                else
                {
                    System.Console.WriteLine("Language is English.");
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }

            return;
        }

        /// <summary>
        /// Loads the strings for the current three-letter language from STR_LANGUAGE_FILE_NAME into
        /// the languageXmlDataProvider resource of this window, and returns whether the load
        /// succeeded. A failure is only written to the console.
        /// </summary>
        private bool LoadLanguageResource()
        {
            bool isReady = false;
            string isoLanguageName = string.Empty;

            this.RetrieveThreeLetterISOLanguageName(out isoLanguageName);
            MultiLanguageResource multiLanguageResource = new MultiLanguageResource(this, "languageXmlDataProvider", STR_LANGUAGE_FILE_NAME);
            isReady = multiLanguageResource.LoadResource(isoLanguageName, true);
            if (!isReady)
            {
                System.Console.WriteLine("MultiLanguageResource.LoadResource is failed.");
            }
            return isReady;
        }

        /// <summary>
        /// Retrieve three letters ISO language name.
        /// </summary>
        /// <param name="pThreeLetterLanguageName">Three letters ISO language name.</param>
        private void RetrieveThreeLetterISOLanguageName(out string pThreeLetterLanguageName)
        {
            string isoLanguageName = string.Empty;

            pThreeLetterLanguageName = "eng";
            // The culture manager's stored language is used when the manager exists and reports it
            // through IsExist. Otherwise the language comes from CultureInfoLanguage, so before
            // InitLanguageResource has run this always takes the second path.
            if (m_cultureManager != null && m_cultureManager.IsExist())
            {
                m_cultureManager.GetLanguage(out isoLanguageName);
            }
            else
            {
                isoLanguageName = CultureInfoLanguage.GetThreeLetterISOLanguageName();
            }

            pThreeLetterLanguageName = isoLanguageName;
            // return language value

            return;
        }

        /// <summary>
        /// Event handler for language changed..
        /// </summary>
        /// <param name="sender">The object which raised this event.</param>
        /// <param name="e">The MultiLanguageChangedEventArgs represents the multiple language changed event's state data for each individual event arg.</param>
        private void HandleMultiLanguageChanged(object sender, MultiLanguageChangedEventArgs e)
        {
            try
            {
                // The reload and the flow-direction update are queued. The ChangeUserControl call
                // below goes through Invoke, so it finishes first when this handler runs on the UI
                // thread.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    this.LoadLanguageResource();
                    this.HandleLanguageChanged4DisplayFeatureFrame();

                }));
                this.Dispatcher.Invoke(new AppLanguageChangedEventHandler(ChangeUserControl), e.LanguageCode);
            }
            catch (Exception ex)
            {
                Norrano.Diagnostics.DebugConsole.WriteLine(ex, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Retrieve text for multilanguage resource.
        /// </summary>
        /// <param name="messageType">Indicate to retrieve data from which region in multilanguage resource.</param>
        /// <param name="textNodeName">Specify the text node name in multilanguage resource file.</param>
        /// <param name="pDisplayText">Specify to receive the retrieved text.</param>
        private void RetrieveText4MultiLanguage(MessageType messageType, string textNodeName, out string pDisplayText)
        {
            // Returns an empty string for a blank node name or on any failure, so callers always
            // get a usable string. A new MultiLanguageResource is created on each call.
            if (string.IsNullOrEmpty(textNodeName) || string.IsNullOrWhiteSpace(textNodeName))
            {
                pDisplayText = string.Empty;
                return;
            }

            pDisplayText = string.Empty;
            try
            {
                MultiLanguageResource multiLanguageResource = new MultiLanguageResource(this, "languageXmlDataProvider", STR_LANGUAGE_FILE_NAME);
                multiLanguageResource.GetString(messageType, textNodeName, out pDisplayText);
            }
            catch
            {
                pDisplayText = string.Empty;
            }
        }

        /// <summary>
        /// Retrieve FlowDirection based on the specified language.
        /// </summary>
        /// <param name="pCurrentFlowDirection">Specify to receive the retrieved flow direction.</param>
        private void RetrieveFlowDirection(out FlowDirection pCurrentFlowDirection)
        {
            string threeLetterLanguageName = string.Empty;

            // Left-to-right unless the culture manager exists, supports the language and marks it
            // right-to-left. An unsupported language or a null manager gives left-to-right.
            pCurrentFlowDirection = FlowDirection.LeftToRight;
            RetrieveThreeLetterISOLanguageName(out threeLetterLanguageName);
            if (m_cultureManager != null && m_cultureManager.IsSupport(threeLetterLanguageName))
            {
                if (m_cultureManager.IsFlowDirectionRightToLeft(threeLetterLanguageName))
                {
                    pCurrentFlowDirection = FlowDirection.RightToLeft;
                }
                else
                {
                    pCurrentFlowDirection = FlowDirection.LeftToRight;
                }
            }
        }

        /// <summary>
        /// Handle display feature language changed
        /// </summary>
        private void HandleLanguageChanged4DisplayFeatureFrame()
        {
            string threeLetterLanguageName = string.Empty;

            // A blank language name ends here and leaves the panel's flow direction unchanged.
            this.RetrieveThreeLetterISOLanguageName(out threeLetterLanguageName);
            if (string.IsNullOrEmpty(threeLetterLanguageName) || string.IsNullOrWhiteSpace(threeLetterLanguageName))
            {
                return;
            }

            this.HandleLanguageChanged4DisplayFeatureFrame(threeLetterLanguageName);
        }

        /// <summary>
        /// Handle search language changed
        /// </summary>
        /// <param name="languageAbbreviation">Language abbreviation.</param>
        private void HandleLanguageChanged4DisplayFeatureFrame(string languageAbbreviation)
        {
            UserControl displayFeatureUserControl = null;

            FlowDirection currentFlowDirection = FlowDirection.LeftToRight;

            // Only the panel in Children[0], the one the loaders put there, is updated. An empty
            // content area or an unsupported language leaves everything as it is, and panels not
            // currently shown get their direction when they are next loaded, because each loader
            // sets it.
            if (this.MainContentPanelGrid.Children.Count == 0)
            {
                return;
            }

            if (string.IsNullOrEmpty(languageAbbreviation) || string.IsNullOrWhiteSpace(languageAbbreviation))
            {
                return;
            }

            if (!m_cultureManager.IsSupport(languageAbbreviation))
            {
                return;
            }

            displayFeatureUserControl = this.MainContentPanelGrid.Children[0] as UserControl;
            if (displayFeatureUserControl == null)
            {
                return;
            }

            currentFlowDirection = m_cultureManager.IsFlowDirectionRightToLeft(languageAbbreviation) ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            if (displayFeatureUserControl.FlowDirection != currentFlowDirection)
            {
                displayFeatureUserControl.FlowDirection = currentFlowDirection;
            }

        }
        #endregion
    }
}
