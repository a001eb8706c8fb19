/*
 * Shows which of four features a drive offers: InitializeInfo reads the feature flags from the
 * drive's identify data and sets one check box per feature, while Header holds the caption as a
 * dependency property.
 */
using System.Windows;
using System.Windows.Controls;
using Norrano.ComputerSystemHardware.Storage.Controllers;

namespace Norrano.Metro.Storage.Controls
{
    /// <summary>
    /// Interaction logic for DiskDriveFeatureSummaryBox.xaml: which features a drive has.
    /// </summary>
    public partial class DiskDriveFeatureSummaryBox : UserControl
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(DiskDriveFeatureSummaryBox), new UIPropertyMetadata("Feature Summary"));

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public DiskDriveFeatureSummaryBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks the feature of each box that the drive has. False when there is no identify
        /// data.
        /// </summary>
        public bool InitializeInfo(CommonIdentifyData targetIdentifyData)
        {
            // Null identify data leaves every check box as it was and returns false.
            if (targetIdentifyData == null)
            {
                return false;
            }

            // HasFlag tests one bit per box, so a FeatureFlag of Smart | Optimization, 2 | 8 = 10,
            // checks those two boxes and clears the other two; QuickView, Activaied and
            // IsOptimizationSupport have no box here.
            SmartCheckBox.IsChecked = targetIdentifyData.FeatureFlag.HasFlag(StorageControllerFeatureTypes.Smart);
            SecureEraseCheckBox.IsChecked = targetIdentifyData.FeatureFlag.HasFlag(StorageControllerFeatureTypes.SecureErase);
            OptimizationCheckBox.IsChecked = targetIdentifyData.FeatureFlag.HasFlag(StorageControllerFeatureTypes.Optimization);
            UpdateFirmwareCheckBox.IsChecked = targetIdentifyData.FeatureFlag.HasFlag(StorageControllerFeatureTypes.UpdateFirmware);
            return true;
        }
    }
}
