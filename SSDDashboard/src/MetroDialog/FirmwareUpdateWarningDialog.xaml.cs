/*
 * Fills a firmware-update warning dialog with the target drive's identify data and the offered
 * firmware version, and turns clicks on its two buttons into bubbling routed events that an outer
 * element can handle. A caller builds the dialog, calls InitializeInformation before it is shown,
 * and subscribes to RunButtonClick and CancelButtonClick. Each private click handler only forwards
 * to a protected raise method, which creates fresh RoutedEventArgs and raises them on the dialog
 * itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;

using Norrano.Metro.Storage;

using Norrano.ComputerSystemHardware.Storage;
using Norrano.ComputerSystemHardware.Storage.Controllers;

namespace SSDDashboard.MetroDialog
{
    /// <summary>
    /// Interaction logic for FirmwareUpdateWarningDialog
    /// </summary>
    public partial class FirmwareUpdateWarningDialog : BaseMetroDialog
    {
        /// <summary>
        /// Registered once for the type. Bubble routing lets the event climb from the dialog
        /// through its ancestors, so a handler attached higher in the tree also receives it.
        /// </summary>
        public static readonly RoutedEvent RunButtonClickEvent = EventManager.RegisterRoutedEvent("RunButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FirmwareUpdateWarningDialog));
        
        /// <summary>
        /// Occurs when the run button is clicked
        /// </summary>
        public event RoutedEventHandler RunButtonClick
        {
            add
            {
                // The event has no delegate field of its own; handlers live in the element's
                // routed-event store under RunButtonClickEvent, so they are reached only through
                // RaiseEvent.
                this.AddHandler(FirmwareUpdateWarningDialog.RunButtonClickEvent, value);
            }
            remove
            {
                RemoveHandler(FirmwareUpdateWarningDialog.RunButtonClickEvent, value);
            }
        }

        /// <summary>
        /// Same registration pattern as RunButtonClickEvent, with its own name so handlers for the
        /// two buttons never mix.
        /// </summary>
        public static readonly RoutedEvent CancelButtonClickEvent = EventManager.RegisterRoutedEvent("CancelButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FirmwareUpdateWarningDialog));

        /// <summary>
        /// Occurs when the cancel button is clicked
        /// </summary>
        public event RoutedEventHandler CancelButtonClick
        {
            add
            {
                this.AddHandler(FirmwareUpdateWarningDialog.CancelButtonClickEvent, value);
            }
            remove
            {
                RemoveHandler(FirmwareUpdateWarningDialog.CancelButtonClickEvent, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:FirmwareUpdateWarningDialog" />  class.
        /// </summary>
        /// <param name="parentWindow"></param>
        public FirmwareUpdateWarningDialog(MetroWindow parentWindow)
            : this(parentWindow, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:FirmwareUpdateWarningDialog" />  class.
        /// </summary>
        /// <param name="parentWindow"></param>
        /// <param name="settings"></param>
        public FirmwareUpdateWarningDialog(MetroWindow parentWindow, MetroDialogSettings settings)
            : base(parentWindow, settings)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Trim is called on ModelNumber, FirmwareRevision and availableFirmwareVersion, so a null
        /// in any of them throws before the later text blocks are set. Capacity is printed as given
        /// with a " GB" suffix and no unit conversion, e.g. 500 becomes "500 GB". The method
        /// returns true on every path that does not throw.
        /// </summary>
        public bool InitializeInformation(CommonIdentifyData targetIdentifyData, string availableFirmwareVersion)
        {
            this.ModelValueTextBlock.Text = targetIdentifyData.ModelNumber.Trim();
            this.CapacityValueTextBlock.Text = string.Format("{0} GB", targetIdentifyData.Capacity);
            this.CurrentFirmwareVersionValueTextBlock.Text = targetIdentifyData.FirmwareRevision.Trim();
            this.NewFirmwareVersionValueTextBlock.Text = availableFirmwareVersion.Trim();
            return true;
        }

        protected void RaiseRunButtonClickEvent()
        {
            // Passing the routed event to the args makes the dialog the event source for handlers
            // further up the tree.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(FirmwareUpdateWarningDialog.RunButtonClickEvent);
            RaiseEvent(newEventArgs);
        }


        protected void RaiseCancelButtonClickEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(FirmwareUpdateWarningDialog.CancelButtonClickEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Kept separate from the raise method so code outside the button handlers, such as a
        /// derived class, can raise the same event.
        /// </summary>
        private void RunButton_Click(object sender, RoutedEventArgs e) 
        {
            this.RaiseRunButtonClickEvent();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseCancelButtonClickEvent();
        }
    }
}
