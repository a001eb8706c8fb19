/*
 * Shows one drive's identity: InitializeInfo copies the model number, firmware revision and serial
 * number from the identify data into text blocks and joins the drive letters into one line. The
 * section and row titles are dependency properties with English defaults, so they can be
 * relabelled without touching that method.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Norrano.ComputerSystemHardware.Storage.Controllers;

namespace Norrano.Metro.Storage.Controls
{
    /// <summary>
    /// Interaction logic for DiskDriveSummaryBox.xaml: the model, firmware revision, serial number and drive letters of a drive.
    /// </summary>
    public partial class DiskDriveSummaryBox : UserControl
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(DiskDriveSummaryBox), new UIPropertyMetadata("Disk Summary"));

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public static readonly DependencyProperty ModelTitleProperty = DependencyProperty.Register("ModelTitle", typeof(string), typeof(DiskDriveSummaryBox), new UIPropertyMetadata("Model"));

        public string ModelTitle
        {
            get { return (string)GetValue(ModelTitleProperty); }
            set { SetValue(ModelTitleProperty, value); }
        }

        public static readonly DependencyProperty FirmwareVersionTitleProperty = DependencyProperty.Register("FirmwareVersionTitle", typeof(string), typeof(DiskDriveSummaryBox), new UIPropertyMetadata("Firmware Version"));

        public string FirmwareVersionTitle
        {
            get { return (string)GetValue(FirmwareVersionTitleProperty); }
            set { SetValue(FirmwareVersionTitleProperty, value); }
        }

        public static readonly DependencyProperty SerialNumberTitleProperty = DependencyProperty.Register("SerialNumberTitle", typeof(string), typeof(DiskDriveSummaryBox), new UIPropertyMetadata("Serial Number"));

        public string SerialNumberTitle
        {
            get { return (string)GetValue(SerialNumberTitleProperty); }
            set { SetValue(SerialNumberTitleProperty, value); }
        }

        public static readonly DependencyProperty LogicalDrivePathTitleProperty = DependencyProperty.Register("LogicalDrivePathTitle", typeof(string), typeof(DiskDriveSummaryBox), new UIPropertyMetadata("Drive Letter"));

        public string LogicalDrivePathTitle
        {
            get { return (string)GetValue(LogicalDrivePathTitleProperty); }
            set { SetValue(LogicalDrivePathTitleProperty, value); }
        }

        /// <summary>
        /// InitializeComponent has to run before InitializeInfo, because it creates the named text
        /// blocks that method writes to.
        /// </summary>
        public DiskDriveSummaryBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the drive's identify data and its drive letters, e.g. "C" as "C:". False when
        /// there is no identify data.
        /// </summary>
        public bool InitializeInfo(CommonIdentifyData targetIdentifyData, List<string> logicalDriveVolumePaths)
        {
            // Null identify data returns false before any text block changes, so the blocks keep
            // whatever they held.
            if (targetIdentifyData == null)
            {
                return false;
            }

            ModelValueTextBlock.Text = targetIdentifyData.ModelNumber;
            FirmwareVersionValueTextBlock.Text = targetIdentifyData.FirmwareRevision;
            SerialNumberValueTextBlock.Text = targetIdentifyData.SerialNumber;
            // Each letter gets a colon and the list is joined with a comma and a space, so ["C",
            // "D"] becomes "C:, D:". The empty list that GetLogicalDrives gives for a drive
            // without a volume yields an empty string. The list must not be null, since ConvertAll
            // is called on it directly.
            LogicalDrivePathValueTextBlock.Text = string.Join(", ", logicalDriveVolumePaths.ConvertAll(path => path + ":"));
            return true;
        }
    }
}
