/*
 * Shows the SMART attributes of a selected drive in an inner list panel and exports them as CSV.
 * InitializeDevice skips all work when the same drive, by Equals, is set again. Otherwise it reads
 * SMART, trying once more after a false return, and hands the list to the list view. The export
 * button takes the inner panel's RawDatas, asks for a path with a save dialog and writes them
 * through WriteToCsvFile, showing an error box when writing fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
    /// Interaction logic for SSDSmartPanel.xaml
    /// </summary>
    public partial class SSDSmartPanel : UserControl
    {

        #region Field(s)

        // To hold user selected DiskDrive object completely.
        private GenericDiskDrive m_diskDrive;

        #endregion

        public SSDSmartPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false for null, and true for a repeated drive without rereading. A new drive is
        /// stored before the read, so the result is whatever InitializeListView returns. A later
        /// call with the same drive does not read again, even if this read failed.
        /// </summary>
        public bool InitializeDevice(GenericDiskDrive targetDiskDrive)
        {
            bool bResult = false;
            List<SmartAttribute> smartRawDatas = null;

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

            // Starting UI refresh.
            this.m_diskDrive = targetDiskDrive;
            bResult = true;

            smartRawDatas = new List<SmartAttribute>();
            if (!this.m_diskDrive.ReadSmart(ref smartRawDatas))
            {
                // The retry's result is not checked; the list goes to the panel as it stands.
                this.m_diskDrive.ReadSmart(ref smartRawDatas);
            }

            // Pass the SMART list to draw the list view.
            bResult = this.ucDiskDriveSmartPanel.InitializeListView(smartRawDatas);

            return bResult;
        }

        private void ucDiskDriveSmartPanel_ExportButtonClick(object sender, RoutedEventArgs e)
        {
            string exportFileName = string.Empty;

            // An empty list opens no dialog at all.
            if (this.ucDiskDriveSmartPanel.RawDatas.Count == 0)
            {
                return;
            }

            // The default name uses the current date, as SSD-yyyy_MM_dd.csv.
            exportFileName = string.Format("SSD-{0}.csv", DateTime.Now.ToString("yyyy_MM_dd"));

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.FileName = exportFileName; // Default export file name
            dlg.DefaultExt = ".csv"; // Default file extension
            dlg.Filter = "CSV files (.csv)|*.csv"; // Filter files by extension

            // Show save file dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // Process save file dialog box results
            if (result == true)
            {
                // Save document, and tell the user when the file could not be written.
                if (!WriteToCsvFile(dlg.FileName, this.ucDiskDriveSmartPanel.RawDatas.ToList()))
                {
                    MessageBox.Show(string.Format("The S.M.A.R.T. list could not be saved to {0}.", dlg.FileName), "Export", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Returns false for a blank path, or when building or writing throws, after printing the
        /// exception; a null list also ends there. Two header lines come first, then each
        /// attribute's ToString is appended as is, so any line break between rows must come from
        /// ToString.
        /// </summary>
        private bool WriteToCsvFile(String saveCsvFileName, List<SmartAttribute> newRawDatas)
        {
            bool bResult = false;
            String transferedData = string.Empty;

            if (string.IsNullOrEmpty(saveCsvFileName) || string.IsNullOrWhiteSpace(saveCsvFileName))
            {
                return bResult;
            }

            try
            {
                transferedData = string.Format("SMART Info{0}", Environment.NewLine);
                transferedData += string.Format("ID,Attribute Name,Raw Values{0}", Environment.NewLine);
                foreach (SmartAttribute item in newRawDatas)
                {
                    transferedData += item.ToString();
                }

                File.WriteAllText(saveCsvFileName, transferedData);
                bResult = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e);
                bResult = false;
            }

            return bResult;
        }
    }
}
