/*
 * A user control with one erase button, whose click is re-raised as a bubbling EraseButtonClick
 * routed event, plus a busy indicator. The IsOperatingSystemDisk dependency property gates the
 * button. Its change callback turns the button off when the property becomes true and on when it
 * becomes false. ShowContinuousProgressBar also keeps the button off for such a disk after hiding
 * the indicator. The description text and button caption are dependency properties with defaults
 * that callers may replace.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Norrano.Metro.Storage
{
    /// <summary>
    /// Interaction logic for DiskDriveSecureErasePanel.xaml
    /// </summary>
    public partial class DiskDriveSecureErasePanel : UserControl
    {
        public static readonly RoutedEvent EraseButtonClickEvent = EventManager.RegisterRoutedEvent("EraseButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiskDriveSecureErasePanel));

        public static readonly DependencyProperty EraseDescriptionTextProperty = DependencyProperty.Register("EraseDescriptionText", typeof(string), typeof(DiskDriveSecureErasePanel), new UIPropertyMetadata("Secure Erase permanently deletes all data on the selected NORRANO SSD. This operation cannot run on boot drives with a partition."));
        public static readonly DependencyProperty EraseButtonContentProperty = DependencyProperty.Register("EraseButtonContent", typeof(string), typeof(DiskDriveSecureErasePanel), new UIPropertyMetadata("Execute"));
        /// <summary>
        /// With a default of false the change callback does not run at construction; it fires only
        /// when the effective value actually changes, by SetValue, binding or style.
        /// </summary>
        public static readonly DependencyProperty IsOperatingSystemDiskProperty = DependencyProperty.Register("IsOperatingSystemDisk", typeof(bool), typeof(DiskDriveSecureErasePanel), new UIPropertyMetadata(false, OnIsOperatingSystemDiskChanged));

        public event RoutedEventHandler EraseButtonClick
        {
            add { AddHandler(EraseButtonClickEvent, value); }
            remove { RemoveHandler(EraseButtonClickEvent, value); }
        }

        public string EraseDescriptionText
        {
            get { return (string)GetValue(EraseDescriptionTextProperty); }
            set { SetValue(EraseDescriptionTextProperty, value); }
        }

        public string EraseButtonContent
        {
            get { return (string)GetValue(EraseButtonContentProperty); }
            set { SetValue(EraseButtonContentProperty, value); }
        }

        public bool IsOperatingSystemDisk
        {
            get { return (bool)GetValue(IsOperatingSystemDiskProperty); }
            set { SetValue(IsOperatingSystemDiskProperty, value); }
        }

        public DiskDriveSecureErasePanel()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            Loaded += new RoutedEventHandler(DiskDriveSecureErasePanel_Loaded);
        }

        /// <summary>
        /// Hiding the indicator enables Erase again, unless IsOperatingSystemDisk blocks it.
        /// </summary>
        public void ShowContinuousProgressBar(bool bShowBusyIndicator)
        {
            IndicatorProgressBar.Visibility = (bShowBusyIndicator) ? Visibility.Visible : Visibility.Hidden;
            // Example: hiding the bar for an operating system disk gives !false && !true, which is
            // false, so the button stays off.
            EraseButton.IsEnabled = !bShowBusyIndicator && !IsOperatingSystemDisk;
        }

        public bool IsContinuousProgressBarVisible()
        {
            return (IndicatorProgressBar.Visibility == Visibility.Visible);
        }

        protected void RaiseEraseButtonClickEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(DiskDriveSecureErasePanel.EraseButtonClickEvent);
            RaiseEvent(newEventArgs);
        }

        private void HandleOnIsOperatingSystemDiskChanged(bool bOSDisk)
        {
            // Called only from the property-change callback with the new value; the button's state
            // becomes its inverse.
            EraseButton.IsEnabled = !bOSDisk;
        }

        private void DiskDriveSecureErasePanel_Loaded(object sender, RoutedEventArgs e)
        {
            EraseButton.Focus();
        }

        private void EraseButton_Click(object sender, RoutedEventArgs e)
        {
            // The button is not disabled here, so each click raises EraseButtonClick again.
            RaiseEraseButtonClickEvent();
        }

        /// <summary>
        /// Static because dependency-property callbacks receive the owning object as a parameter;
        /// it forwards the new value to that instance. A non-panel owner is ignored, and any
        /// exception from the cast or the handler is written to the console instead of leaving
        /// SetValue.
        /// </summary>
        private static void OnIsOperatingSystemDiskChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            DiskDriveSecureErasePanel control = null;
            bool bNewValue = false;

            control = obj as DiskDriveSecureErasePanel;
            if (control == null)
                return;

            try
            {
                bNewValue = (bool)args.NewValue;
                control.HandleOnIsOperatingSystemDiskChanged(bNewValue);
            }
            catch (Exception eX)
            {
                System.Console.WriteLine(eX.ToString());
            }
        }
    }
}
