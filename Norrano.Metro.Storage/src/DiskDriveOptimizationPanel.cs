/*
 * A user control that runs an optimize action through two buttons and a progress bar, re-raising
 * the button clicks as bubbling OptimizeButtonClick and CancelButtonClick routed events for
 * ancestors to handle. ShowContinuousProgressBar(true) shows the bar at zero and switches the
 * buttons to their busy state. ReportProgress moves the bar, and ShowContinuousProgressBar(false)
 * hides and resets it. The buttons are kept in opposite states: while busy, Optimize is off and
 * Cancel is on; while idle, Optimize is on and Cancel is off. When OptimizeButton_IsEnabledChanged
 * is attached to the Optimize button, it also shows or hides Cancel to match, and a Cancel click
 * disables Cancel so one press raises one event.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Norrano.Metro.Storage
{
    /// <summary>
    /// Interaction logic for DiskDriveOptimizationPanel.xaml
    /// </summary>
    public partial class DiskDriveOptimizationPanel : UserControl
    {
        public static readonly RoutedEvent OptimizeButtonClickEvent = EventManager.RegisterRoutedEvent("OptimizeButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiskDriveOptimizationPanel));
        public static readonly RoutedEvent CancelButtonClickEvent = EventManager.RegisterRoutedEvent("CancelButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiskDriveOptimizationPanel));

        public static readonly DependencyProperty OptimizeDescriptionTextProperty = DependencyProperty.Register("OptimizeDescriptionText", typeof(string), typeof(DiskDriveOptimizationPanel), new UIPropertyMetadata("Use Trim functionality to optimize your NORRANO SSD."));
        public static readonly DependencyProperty OptimizeButtonContentProperty = DependencyProperty.Register("OptimizeButtonContent", typeof(string), typeof(DiskDriveOptimizationPanel), new UIPropertyMetadata("Execute"));
        public static readonly DependencyProperty CancelButtonContentProperty = DependencyProperty.Register("CancelButtonContent", typeof(string), typeof(DiskDriveOptimizationPanel), new UIPropertyMetadata("Cancel"));

        public event RoutedEventHandler OptimizeButtonClick
        {
            add { AddHandler(OptimizeButtonClickEvent, value); }
            remove { RemoveHandler(OptimizeButtonClickEvent, value); }
        }

        public event RoutedEventHandler CancelButtonClick
        {
            add { AddHandler(CancelButtonClickEvent, value); }
            remove { RemoveHandler(CancelButtonClickEvent, value); }
        }

        public string OptimizeDescriptionText
        {
            get { return (string)GetValue(OptimizeDescriptionTextProperty); }
            set { SetValue(OptimizeDescriptionTextProperty, value); }
        }

        public string OptimizeButtonContent
        {
            get { return (string)GetValue(OptimizeButtonContentProperty); }
            set { SetValue(OptimizeButtonContentProperty, value); }
        }

        public string CancelButtonContent
        {
            get { return (string)GetValue(CancelButtonContentProperty); }
            set { SetValue(CancelButtonContentProperty, value); }
        }

        public DiskDriveOptimizationPanel()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            Loaded += new RoutedEventHandler(DiskDriveOptimizationPanel_Loaded);
        }

        /// <summary>
        /// Resets the bar to 0 on both show and hide, so each run starts from an empty bar.
        /// Example: true gives bar visible at 0, Optimize off, Cancel on; false gives bar hidden at
        /// 0, Optimize on, Cancel off.
        /// </summary>
        public void ShowContinuousProgressBar(bool bShowBusyIndicator)
        {
            IndicatorProgressBar.Visibility = (bShowBusyIndicator) ? Visibility.Visible : Visibility.Hidden;
            IndicatorProgressBar.Value = 0.0;
            OptimizeButton.IsEnabled = !bShowBusyIndicator;
            CancelButton.IsEnabled = bShowBusyIndicator;
        }

        public bool IsContinuousProgressBarVisible()
        {
            return (IndicatorProgressBar.Visibility == Visibility.Visible);
        }

        public void ReportProgress(int percentProgress)
        {
            // Writes the value as given, with no clamping here; whether it reads as a percentage
            // depends on the bar's Minimum and Maximum, and the bar coerces values outside them.
            IndicatorProgressBar.Value = percentProgress;
        }

        protected void RaiseOptimizeButtonClickEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(DiskDriveOptimizationPanel.OptimizeButtonClickEvent);
            RaiseEvent(newEventArgs);
        }

        protected void RaiseCancelButtonClickEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(DiskDriveOptimizationPanel.CancelButtonClickEvent);
            RaiseEvent(newEventArgs);
        }

        private void DiskDriveOptimizationPanel_Loaded(object sender, RoutedEventArgs e)
        {
            OptimizeButton.Focus();
        }

        /// <summary>
        /// Shows Cancel while the sender is disabled and hides it while enabled, but only when this
        /// whole control is enabled; otherwise Cancel's visibility is left as it was. Example:
        /// ShowContinuousProgressBar(true) turns Optimize off, NewValue is false, and Cancel
        /// becomes Visible.
        /// </summary>
        private void OptimizeButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            bool bNewValue = false;

            // Non-button senders return before NewValue is cast to bool.
            if (!(sender is Button))
                return;

            bNewValue = (bool)e.NewValue;
            // This is the UserControl's own IsEnabled, not the sender's.
            if (IsEnabled)
                CancelButton.Visibility = (bNewValue) ? Visibility.Hidden : Visibility.Visible;
        }

        private void OptimizeButton_Click(object sender, RoutedEventArgs e)
        {
            // Non-button senders are ignored, so only a button click raises OptimizeButtonClick.
            if (!(sender is Button))
                return;

            RaiseOptimizeButtonClickEvent();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = null;
            button = sender as Button;

            if (button == null)
                return;

            // Disabled before raising the event so a second click cannot raise CancelButtonClick
            // again; only ShowContinuousProgressBar(true) turns it back on within this class.
            button.IsEnabled = false;
            RaiseCancelButtonClickEvent();
        }
    }
}
