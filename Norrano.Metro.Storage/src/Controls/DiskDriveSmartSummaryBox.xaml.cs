/*
 * Holds a drive's S.M.A.R.T. summary in dependency properties for the markup to bind: a header, a
 * title and a value for power-on time, endurance and average erase count, and a unit title for the
 * hours. The value types follow SmartAttributeConverter's outputs: int hours, float endurance and
 * int erase count. The endurance and erase-count rows start collapsed until a caller sets their
 * Visibility properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norrano.Metro.Storage.Controls
{
    /// <summary>
    /// Interaction logic for DiskDriveSmartSummaryBox.xaml: the power-on time, endurance and average erase count of a drive.
    /// </summary>
    public partial class DiskDriveSmartSummaryBox : UserControl
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(DiskDriveSmartSummaryBox), new UIPropertyMetadata("S.M.A.R.T. Summary"));

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// The titles and the unit are plain strings with English defaults; setting one relabels a
        /// row and leaves its value alone.
        /// </summary>
        public static readonly DependencyProperty PowerOnTimeTitleProperty = DependencyProperty.Register("PowerOnTimeTitle", typeof(string), typeof(DiskDriveSmartSummaryBox), new UIPropertyMetadata("Power-On Time"));

        public string PowerOnTimeTitle
        {
            get { return (string)GetValue(PowerOnTimeTitleProperty); }
            set { SetValue(PowerOnTimeTitleProperty, value); }
        }

        public static readonly DependencyProperty PowerOnTimeUnitTitleProperty = DependencyProperty.Register("PowerOnTimeUnitTitle", typeof(string), typeof(DiskDriveSmartSummaryBox), new UIPropertyMetadata("Hours"));

        public string PowerOnTimeUnitTitle
        {
            get { return (string)GetValue(PowerOnTimeUnitTitleProperty); }
            set { SetValue(PowerOnTimeUnitTitleProperty, value); }
        }

        /// <summary>
        /// The default must be the int 0, matching the property type; a 0.0 here would make
        /// registration throw.
        /// </summary>
        public static readonly DependencyProperty PowerOnTimeValueProperty = DependencyProperty.Register("PowerOnTimeValue", typeof(int), typeof(DiskDriveSmartSummaryBox), new UIPropertyMetadata(0));

        public int PowerOnTimeValue
        {
            get { return (int)GetValue(PowerOnTimeValueProperty); }
            set { SetValue(PowerOnTimeValueProperty, value); }
        }

        public static readonly DependencyProperty EnduranceTitleProperty = DependencyProperty.Register("EnduranceTitle", typeof(string), typeof(DiskDriveSmartSummaryBox), new UIPropertyMetadata("Endurance"));

        public string EnduranceTitle
        {
            get { return (string)GetValue(EnduranceTitleProperty); }
            set { SetValue(EnduranceTitleProperty, value); }
        }

        /// <summary>
        /// Writing 0.0f keeps the default a float; a double 0.0 would not match the float type, and
        /// registration would throw.
        /// </summary>
        public static readonly DependencyProperty EnduranceValueProperty = DependencyProperty.Register("EnduranceValue", typeof(float), typeof(DiskDriveSmartSummaryBox), new UIPropertyMetadata(0.0f));

        public float EnduranceValue
        {
            get { return (float)GetValue(EnduranceValueProperty); }
            set { SetValue(EnduranceValueProperty, value); }
        }

        /// <summary>
        /// Collapsed by default, like AverageEraseCountVisibility.
        /// </summary>
        public static readonly DependencyProperty EnduranceVisibilityProperty = DependencyProperty.Register("EnduranceVisibility", typeof(Visibility), typeof(DiskDriveSmartSummaryBox), new UIPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Collapsed, unlike Hidden, takes no layout space, so the endurance row leaves no gap
        /// until it is set to Visible.
        /// </summary>
        public Visibility EnduranceVisibility
        {
            get { return (Visibility)GetValue(EnduranceVisibilityProperty); }
            set { SetValue(EnduranceVisibilityProperty, value); }
        }

        public static readonly DependencyProperty AverageEraseCountTitleProperty = DependencyProperty.Register("AverageEraseCountTitle", typeof(string), typeof(DiskDriveSmartSummaryBox), new UIPropertyMetadata("Average Erase Count"));

        public string AverageEraseCountTitle
        {
            get { return (string)GetValue(AverageEraseCountTitleProperty); }
            set { SetValue(AverageEraseCountTitleProperty, value); }
        }

        public static readonly DependencyProperty AverageEraseCountValueProperty = DependencyProperty.Register("AverageEraseCountValue", typeof(int), typeof(DiskDriveSmartSummaryBox), new UIPropertyMetadata(0));

        public int AverageEraseCountValue
        {
            get { return (int)GetValue(AverageEraseCountValueProperty); }
            set { SetValue(AverageEraseCountValueProperty, value); }
        }

        /// <summary>
        /// ParseAverageEraseCount returns true only for Gigastorage drives, so on other buses this
        /// row has no value to show and can stay collapsed.
        /// </summary>
        public static readonly DependencyProperty AverageEraseCountVisibilityProperty = DependencyProperty.Register("AverageEraseCountVisibility", typeof(Visibility), typeof(DiskDriveSmartSummaryBox), new UIPropertyMetadata(Visibility.Collapsed));

        public Visibility AverageEraseCountVisibility
        {
            get { return (Visibility)GetValue(AverageEraseCountVisibilityProperty); }
            set { SetValue(AverageEraseCountVisibilityProperty, value); }
        }

        /// <summary>
        /// InitializeComponent loads the markup and connects its bindings to the properties above.
        /// </summary>
        public DiskDriveSmartSummaryBox()
        {
            InitializeComponent();
        }
    }
}
