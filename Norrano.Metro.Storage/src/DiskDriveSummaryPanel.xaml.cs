/*
 * A WPF user control that shows a disk drive summary: drive identity, supported features, health
 * text, temperature and estimated remaining life. Dependency properties hold every header and
 * title string, with English defaults a host can replace, plus the numeric values the view
 * displays. InitializeDiskSummary and InitializeFeatureSummary hand the CommonIdentifyData to
 * child boxes and return whatever those boxes report. InitializeHealthSummary sets the health text
 * and estimated lifetime and decides which of the lifetime and temperature boxes are shown.
 * ChangeHealthStatusText later replaces only the text shown in the health box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Norrano.ComputerSystemHardware.Storage;
using Norrano.ComputerSystemHardware.Storage.Controllers;

namespace Norrano.Metro.Storage
{
	/// <summary>
	/// DiskDriveSummaryPanel.xaml 的互動邏輯
	/// </summary>
	public partial class DiskDriveSummaryPanel : UserControl
	{
		#region Expose Dependency Property
		/// <summary>
		/// The registered default, "Disk Summary", is shown until a host assigns localized text.
		/// The other title and header properties below follow the same pattern.
		/// </summary>
		public static readonly DependencyProperty DiskHeaderProperty = DependencyProperty.Register("DiskHeader", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("Disk Summary"));

		public string DiskHeader
		{
			get { return (string)GetValue(DiskHeaderProperty); }
			set { SetValue(DiskHeaderProperty, value); }
		}

		public static readonly DependencyProperty DiskModelTitleProperty = DependencyProperty.Register("DiskModelTitle", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("Model"));

		public string DiskModelTitle
		{
			get { return (string)GetValue(DiskModelTitleProperty); }
			set { SetValue(DiskModelTitleProperty, value); }
		}

		public static readonly DependencyProperty DiskFirmwareVersionTitleProperty = DependencyProperty.Register("DiskFirmwareVersionTitle", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("Firmware Version"));

		public string DiskFirmwareVersionTitle
		{
			get { return (string)GetValue(DiskFirmwareVersionTitleProperty); }
			set { SetValue(DiskFirmwareVersionTitleProperty, value); }
		}

		public static readonly DependencyProperty DiskSerialNumberTitleProperty = DependencyProperty.Register("DiskSerialNumberTitle", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("Serial Number"));

		public string DiskSerialNumberTitle
		{
			get { return (string)GetValue(DiskSerialNumberTitleProperty); }
			set { SetValue(DiskSerialNumberTitleProperty, value); }
		}

		public static readonly DependencyProperty DiskLogicalDrivePathTitleProperty = DependencyProperty.Register("DiskLogicalDrivePathTitle", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("Drive Letter"));

		public string DiskLogicalDrivePathTitle
		{
			get { return (string)GetValue(DiskLogicalDrivePathTitleProperty); }
			set { SetValue(DiskLogicalDrivePathTitleProperty, value); }
		}

		public static readonly DependencyProperty SmartHeaderProperty = DependencyProperty.Register("SmartHeader", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("S.M.A.R.T. Summary"));

		public string SmartHeader
		{
			get { return (string)GetValue(SmartHeaderProperty); }
			set { SetValue(SmartHeaderProperty, value); }
		}

		public static readonly DependencyProperty SmartPowerOnTimeTitleProperty = DependencyProperty.Register("SmartPowerOnTimeTitle", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("Power-On Time"));

		public string SmartPowerOnTimeTitle
		{
			get { return (string)GetValue(SmartPowerOnTimeTitleProperty); }
			set { SetValue(SmartPowerOnTimeTitleProperty, value); }
		}

		public static readonly DependencyProperty SmartPowerOnTimeUnitTitleProperty = DependencyProperty.Register("SmartPowerOnTimeUnitTitle", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("Hours"));

		public string SmartPowerOnTimeUnitTitle
		{
			get { return (string)GetValue(SmartPowerOnTimeUnitTitleProperty); }
			set { SetValue(SmartPowerOnTimeUnitTitleProperty, value); }
		}

		/// <summary>
		/// No method in this class writes this value, so it stays 0 unless a host sets it. Its unit
		/// label comes from SmartPowerOnTimeUnitTitle, which defaults to "Hours".
		/// </summary>
		public static readonly DependencyProperty SmartPowerOnTimeValueProperty = DependencyProperty.Register("SmartPowerOnTimeValue", typeof(int), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata(0));

		public int SmartPowerOnTimeValue
		{
			get { return (int)GetValue(SmartPowerOnTimeValueProperty); }
			set { SetValue(SmartPowerOnTimeValueProperty, value); }
		}

		public static readonly DependencyProperty SmartEnduranceTitleProperty = DependencyProperty.Register("SmartEnduranceTitle", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("Endurance"));

		public string SmartEnduranceTitle
		{
			get { return (string)GetValue(SmartEnduranceTitleProperty); }
			set { SetValue(SmartEnduranceTitleProperty, value); }
		}

		/// <summary>
		/// Registered as float, so a host must assign a float. WPF rejects a value of another type,
		/// such as a boxed double, when it is set through SetValue.
		/// </summary>
		public static readonly DependencyProperty SmartEnduranceValueProperty = DependencyProperty.Register("SmartEnduranceValue", typeof(float), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata(0.0f));

		public float SmartEnduranceValue
		{
			get { return (float)GetValue(SmartEnduranceValueProperty); }
			set { SetValue(SmartEnduranceValueProperty, value); }
		}

		/// <summary>
		/// Defaults to Collapsed, and no code here changes it, so it stays Collapsed unless a host
		/// sets it. The same holds for SmartAverageEraseCountVisibility.
		/// </summary>
		public static readonly DependencyProperty SmartEnduranceVisibilityProperty = DependencyProperty.Register("SmartEnduranceVisibility", typeof(Visibility), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata(Visibility.Collapsed));

		public Visibility SmartEnduranceVisibility
		{
			get { return (Visibility)GetValue(SmartEnduranceVisibilityProperty); }
			set { SetValue(SmartEnduranceVisibilityProperty, value); }
		}

		public static readonly DependencyProperty SmartAverageEraseCountTitleProperty = DependencyProperty.Register("SmartAverageEraseCountTitle", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("Average Erase Count"));

		public string SmartAverageEraseCountTitle
		{
			get { return (string)GetValue(SmartAverageEraseCountTitleProperty); }
			set { SetValue(SmartAverageEraseCountTitleProperty, value); }
		}

		public static readonly DependencyProperty SmartAverageEraseCountValueProperty = DependencyProperty.Register("SmartAverageEraseCountValue", typeof(int), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata(0));

		public int SmartAverageEraseCountValue
		{
			get { return (int)GetValue(SmartAverageEraseCountValueProperty); }
			set { SetValue(SmartAverageEraseCountValueProperty, value); }
		}

		public static readonly DependencyProperty SmartAverageEraseCountVisibilityProperty = DependencyProperty.Register("SmartAverageEraseCountVisibility", typeof(Visibility), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata(Visibility.Collapsed));

		public Visibility SmartAverageEraseCountVisibility
		{
			get { return (Visibility)GetValue(SmartAverageEraseCountVisibilityProperty); }
			set { SetValue(SmartAverageEraseCountVisibilityProperty, value); }
		}

		public static readonly DependencyProperty FeatureHeaderProperty = DependencyProperty.Register("FeatureHeader", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("Feature Summary"));

		public string FeatureHeader
		{
			get { return (string)GetValue(FeatureHeaderProperty); }
			set { SetValue(FeatureHeaderProperty, value); }
		}

		public static readonly DependencyProperty HealthHeaderProperty = DependencyProperty.Register("HealthHeader", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("Drive Health"));

		public string HealthHeader
		{
			get { return (string)GetValue(HealthHeaderProperty); }
			set { SetValue(HealthHeaderProperty, value); }
		}

		/// <summary>
		/// Starts as "Good" and is overwritten by every call to InitializeHealthSummary.
		/// </summary>
		public static readonly DependencyProperty HealthTextProperty = DependencyProperty.Register("HealthText", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("Good"));

		public string HealthText
		{
			get { return (string)GetValue(HealthTextProperty); }
			set { SetValue(HealthTextProperty, value); }
		}

		public static readonly DependencyProperty TemperatureHeaderProperty = DependencyProperty.Register("TemperatureHeader", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("Temperature"));

		public string TemperatureHeader
		{
			get { return (string)GetValue(TemperatureHeaderProperty); }
			set { SetValue(TemperatureHeaderProperty, value); }
		}

		/// <summary>
		/// Nothing in this class assigns the temperature. InitializeHealthSummary only toggles
		/// whether the temperature box is visible.
		/// </summary>
		public static readonly DependencyProperty TemperatureValueProperty = DependencyProperty.Register("TemperatureValue", typeof(float), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata(0.0f));

		public float TemperatureValue
		{
			get { return (float)GetValue(TemperatureValueProperty); }
			set { SetValue(TemperatureValueProperty, value); }
		}

		public static readonly DependencyProperty EstimatedLifetimeHeaderProperty = DependencyProperty.Register("EstimatedLifetimeHeader", typeof(string), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata("Estimated Life Remaining"));

		public string EstimatedLifetimeHeader
		{
			get { return (string)GetValue(EstimatedLifetimeHeaderProperty); }
			set { SetValue(EstimatedLifetimeHeaderProperty, value); }
		}

		/// <summary>
		/// Typed double, while InitializeHealthSummary passes a float, so the value is widened on
		/// assignment (87.5f becomes 87.5).
		/// </summary>
		public static readonly DependencyProperty EstimatedLifetimeValueProperty = DependencyProperty.Register("EstimatedLifetimeValue", typeof(double), typeof(DiskDriveSummaryPanel), new UIPropertyMetadata(0.0));

		public double EstimatedLifetimeValue
		{
			get { return (double)GetValue(EstimatedLifetimeValueProperty); }
			set { SetValue(EstimatedLifetimeValueProperty, value); }
		}
		#endregion //Expose Dependency Property

		#region Expose Method
		public DiskDriveSummaryPanel()
		{
			this.InitializeComponent();

			if (DesignerProperties.GetIsInDesignMode(this))
			{
				return;
			}
		}

		/// <summary>
		/// Supplies an empty path list, so the summary box gets identity data but no drive letters.
		/// </summary>
		public bool InitializeDiskSummary(CommonIdentifyData targetIdentifyData)
		{
			List<string> newLogicalDriveVolumePaths = new List<string>();

			return this.InitializeDiskSummary(targetIdentifyData, newLogicalDriveVolumePaths);
		}

		/// <summary>
		/// The returned bool is the child box's result, passed through unchanged.
		/// </summary>
		public bool InitializeDiskSummary(CommonIdentifyData targetIdentifyData, List<string> logicalDriveVolumePaths)
		{
			return this.ucDiskDriveSummaryBox.InitializeInfo(targetIdentifyData, logicalDriveVolumePaths);
		}

		public bool InitializeFeatureSummary(CommonIdentifyData targetIdentifyData)
		{
			return this.ucDiskDriveFeatureSummaryBox.InitializeInfo(targetIdentifyData);
		}

		/// <summary>
		/// Always returns true. The estimated lifetime value is stored in both branches, so it is
		/// already current if the box is shown later. The lifetime box is hidden with Hidden, which
		/// keeps its layout space. The temperature box uses Collapsed, which removes its space, so
		/// the two boxes change the layout differently.
		/// </summary>
		public bool InitializeHealthSummary(bool bHideDiskDriveEstimatedLifetimeBox, float newEndurance, string newHealthStatusText, bool bShowTemperatureStatus)
		{
			this.HealthText = newHealthStatusText;

			if (!bHideDiskDriveEstimatedLifetimeBox)
			{
				// Assigns Visibility only when it would change, which avoids redundant
				// property-change work on repeated calls.
				if (this.ucDiskDriveEstimatedLifetimeBox.Visibility != Visibility.Visible)
				{
					this.ucDiskDriveEstimatedLifetimeBox.Visibility = Visibility.Visible;
				}

				this.EstimatedLifetimeValue = newEndurance;
			}
			else
			{
				if (this.ucDiskDriveEstimatedLifetimeBox.Visibility != Visibility.Hidden)
				{
					this.ucDiskDriveEstimatedLifetimeBox.Visibility = Visibility.Hidden;
				}

				this.EstimatedLifetimeValue = newEndurance;
			}

			// Visibility here is set unconditionally on every call, unlike the lifetime box above.
			if (bShowTemperatureStatus)
			{
				this.ucDiskDriveTemperatureBox.Visibility = Visibility.Visible;
			}
			else
			{
				this.ucDiskDriveTemperatureBox.Visibility = Visibility.Collapsed;
			}

			return true;
		}

		/// <summary>
		/// Writes straight to the child box's Text, not to HealthText, so the HealthText property
		/// keeps its earlier value until InitializeHealthSummary runs again.
		/// </summary>
		public void ChangeHealthStatusText(string newHealthStatusText)
		{
			this.ucDiskDriveHealthBox.Text = newHealthStatusText;
		}
		#endregion Expose Method
	}
}
