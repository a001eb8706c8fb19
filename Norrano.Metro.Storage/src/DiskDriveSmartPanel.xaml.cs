/*
 * A WPF user control that lists S.M.A.R.T. attributes in a list view and lets the host change the
 * column headers and the export button text. InitializeListView loads the rows: it copies clones
 * of the caller's attributes into the RawDatas collection and binds the list view to it. When the
 * control loads, the first row gets keyboard focus if rows are already present. A click on the
 * inner export button is raised again as the bubbling ExportButtonClick routed event, so a parent
 * element can handle it without reaching into this control.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Norrano.ComputerSystemHardware.Storage;

namespace Norrano.Metro.Storage
{
	/// <summary>
	/// DiskDriveSmartPanel.xaml 的互動邏輯
	/// </summary>
	public partial class DiskDriveSmartPanel : UserControl
	{
		#region Expose Routed Event
		/// <summary>
		/// Bubble routing lets any ancestor of the control subscribe through AddHandler, not just
		/// code that holds a direct reference.
		/// </summary>
		public static readonly RoutedEvent ExportButtonClickEvent = EventManager.RegisterRoutedEvent("ExportButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiskDriveSmartPanel));

		public event RoutedEventHandler ExportButtonClick
		{
			add
			{
				AddHandler(ExportButtonClickEvent, value);
			}
			remove
			{
				RemoveHandler(ExportButtonClickEvent, value);
			}
		}
		#endregion //Expose Routed Event

		#region Expose Dependency Property
		public static readonly DependencyProperty IDColumnHeaderProperty = DependencyProperty.Register("IDColumnHeader", typeof(string), typeof(DiskDriveSmartPanel), new UIPropertyMetadata("ID"));

		public string IDColumnHeader
		{
			get { return (string)GetValue(IDColumnHeaderProperty); }
			set { SetValue(IDColumnHeaderProperty, value); }
		}

		public static readonly DependencyProperty DescriptionColumnHeaderProperty = DependencyProperty.Register("DescriptionColumnHeader", typeof(string), typeof(DiskDriveSmartPanel), new UIPropertyMetadata("Description"));

		public string DescriptionColumnHeader
		{
			get { return (string)GetValue(DescriptionColumnHeaderProperty); }
			set { SetValue(DescriptionColumnHeaderProperty, value); }
		}

		public static readonly DependencyProperty ValueColumnHeaderProperty = DependencyProperty.Register("ValueColumnHeader", typeof(string), typeof(DiskDriveSmartPanel), new UIPropertyMetadata("Value"));

		public string ValueColumnHeader
		{
			get { return (string)GetValue(ValueColumnHeaderProperty); }
			set { SetValue(ValueColumnHeaderProperty, value); }
		}

		/// <summary>
		/// A plain CLR property, so assigning a new collection does not notify bindings. It stays
		/// null in design mode because the constructor returns before creating it.
		/// </summary>
		public ObservableCollection<SmartAttribute> RawDatas { get; set; }

		public static readonly DependencyProperty ExportButtonContentProperty = DependencyProperty.Register("ExportButtonContent", typeof(string), typeof(DiskDriveSmartPanel), new UIPropertyMetadata("Export"));

		public string ExportButtonContent
		{
			get { return (string)GetValue(ExportButtonContentProperty); }
			set { SetValue(ExportButtonContentProperty, value); }
		}
		#endregion //Expose Dependency Property

		#region Expose Method
		public DiskDriveSmartPanel()
		{
			this.InitializeComponent();

			// The designer skips creating the collection and hooking Loaded, so design-time
			// rendering touches no data.
			if (DesignerProperties.GetIsInDesignMode(this))
			{
				return;
			}

			this.RawDatas = new ObservableCollection<SmartAttribute>();
			this.Loaded += new RoutedEventHandler(DiskDriveSmartPanel_Loaded);
		}

		/// <summary>
		/// Always returns true. Existing rows are cleared first. A null list throws at Count. An
		/// empty list returns early and leaves the list view on its current source, which is then
		/// the cleared collection. Rows hold Clone() results rather than the caller's instances.
		/// </summary>
		public bool InitializeListView(List<SmartAttribute> newSmartAttributes)
		{
			if (this.RawDatas.Count > 0)
			{
				this.RawDatas.Clear();
			}

			if (newSmartAttributes.Count == 0)
			{
				return true;
			}

			// The list view is detached while items are added, so it does not update once per Add,
			// and is rebound after the loop.
			if (this.smartRawDataListView.ItemsSource != null)
			{
				this.smartRawDataListView.ItemsSource = null;
			}

			for (int i = 0; i < newSmartAttributes.Count; i++)
			{
				this.RawDatas.Add((SmartAttribute)newSmartAttributes[i].Clone());
			}

			this.smartRawDataListView.ItemsSource = this.RawDatas;

			return true;
		}

		/// <summary>
		/// Protected so a derived control can raise the same event from its own triggers.
		/// </summary>
		protected void RaiseExportButtonClickEvent()
		{
			RoutedEventArgs newEventArgs = new RoutedEventArgs(DiskDriveSmartPanel.ExportButtonClickEvent);
			this.RaiseEvent(newEventArgs);
		}
		#endregion //Expose Method

		#region Private Method
		/// <summary>
		/// Runs only once, on Loaded. Rows loaded after that do not receive this initial focus.
		/// </summary>
		private void DiskDriveSmartPanel_Loaded(object sender, RoutedEventArgs e)
		{
			ListViewItem firstListViewItem = null;

			if (this.smartRawDataListView.Items.Count == 0)
			{
				return;
			}

			// ContainerFromIndex returns null when the row container has not been generated yet,
			// which is why the cast result is checked before calling Focus.
			firstListViewItem = this.smartRawDataListView.ItemContainerGenerator.ContainerFromIndex(0) as ListViewItem;
			if (firstListViewItem != null)
			{
				firstListViewItem.Focus();
			}
		}
		#endregion //Private Method

		#region Event Handler
		private void ExportButton_Click(object sender, RoutedEventArgs e)
		{
			this.RaiseExportButtonClickEvent();
		}
		#endregion //Event Handler
	}
}
