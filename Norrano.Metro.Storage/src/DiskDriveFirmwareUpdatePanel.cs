/*
 * A user control with an update button and a check-for-updates button whose clicks are re-raised
 * as bubbling routed events, so any ancestor element can handle them by event name. Its texts, the
 * update button's enabled state, the version text and the version visibility are dependency
 * properties with built-in defaults that callers may override. ShowContinuousProgressBar(true)
 * shows the busy indicator and turns UpdateButtonIsEnabled off. ShowContinuousProgressBar(false)
 * hides the indicator and turns it back on. IsContinuousProgressBarVisible reports which of those
 * states the indicator is in.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Norrano.Metro.Storage
{
    /// <summary>
    /// Interaction logic for DiskDriveFirmwareUpdatePanel.xaml
    /// </summary>
    public partial class DiskDriveFirmwareUpdatePanel : UserControl
    {
        /// <summary>
        /// Both events bubble and carry plain RoutedEventArgs, so handlers get no data beyond the
        /// source; they can be attached through these fields or through the UpdateButtonClick and
        /// CheckAppUpdateButtonClick CLR events below.
        /// </summary>
        public static readonly RoutedEvent UpdateButtonClickEvent = EventManager.RegisterRoutedEvent("UpdateButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiskDriveFirmwareUpdatePanel));
        public static readonly RoutedEvent CheckAppUpdateButtonClickEvent = EventManager.RegisterRoutedEvent("CheckAppUpdateButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiskDriveFirmwareUpdatePanel));

        public static readonly DependencyProperty UpdateDescriptionTextProperty = DependencyProperty.Register("UpdateDescriptionText", typeof(string), typeof(DiskDriveFirmwareUpdatePanel), new UIPropertyMetadata("Updates the selected NORRANO SSD to the latest firmware available with this version of the Toolbox. To check for newer versions, click the Check For Updates button."));
        public static readonly DependencyProperty UpdateDescription2TextProperty = DependencyProperty.Register("UpdateDescription2Text", typeof(string), typeof(DiskDriveFirmwareUpdatePanel), new UIPropertyMetadata("Minimize system use during this operation. After a successful update, reboot the system to complete the update process."));
        public static readonly DependencyProperty UpdateButtonContentProperty = DependencyProperty.Register("UpdateButtonContent", typeof(string), typeof(DiskDriveFirmwareUpdatePanel), new UIPropertyMetadata("Update"));
        /// <summary>
        /// Starts false; within this class only ShowContinuousProgressBar(false) sets it to true,
        /// otherwise a caller must set it.
        /// </summary>
        public static readonly DependencyProperty UpdateButtonIsEnabledProperty = DependencyProperty.Register("UpdateButtonIsEnabled", typeof(bool), typeof(DiskDriveFirmwareUpdatePanel), new UIPropertyMetadata(false));
        public static readonly DependencyProperty CheckAppUpdateButtonContentProperty = DependencyProperty.Register("CheckAppUpdateButtonContent", typeof(string), typeof(DiskDriveFirmwareUpdatePanel), new UIPropertyMetadata("Check For Update"));
        public static readonly DependencyProperty AppVersionTitleTextProperty = DependencyProperty.Register("AppVersionTitleText", typeof(string), typeof(DiskDriveFirmwareUpdatePanel), new UIPropertyMetadata("APP Version"));

        public static readonly DependencyProperty AppVersionTextProperty = DependencyProperty.Register("AppVersionText", typeof(string), typeof(DiskDriveFirmwareUpdatePanel), new UIPropertyMetadata("B18.1205.1"));
        /// <summary>
        /// Hidden rather than Collapsed, so whatever uses this value keeps its layout space while
        /// not shown.
        /// </summary>
        public static readonly DependencyProperty AppVersionVisibilityProperty = DependencyProperty.Register("AppVersionVisibility", typeof(Visibility), typeof(DiskDriveFirmwareUpdatePanel), new UIPropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// The accessors go through AddHandler and RemoveHandler, so attaching here is the same as
        /// calling AddHandler with UpdateButtonClickEvent on this control.
        /// </summary>
        public event RoutedEventHandler UpdateButtonClick
        {
            add { AddHandler(UpdateButtonClickEvent, value); }
            remove { RemoveHandler(UpdateButtonClickEvent, value); }
        }

        public event RoutedEventHandler CheckAppUpdateButtonClick
        {
            add { AddHandler(CheckAppUpdateButtonClickEvent, value); }
            remove { RemoveHandler(CheckAppUpdateButtonClickEvent, value); }
        }

        public string UpdateDescriptionText
        {
            get { return (string)GetValue(UpdateDescriptionTextProperty); }
            set { SetValue(UpdateDescriptionTextProperty, value); }
        }

        public string UpdateDescription2Text
        {
            get { return (string)GetValue(UpdateDescription2TextProperty); }
            set { SetValue(UpdateDescription2TextProperty, value); }
        }

        public string UpdateButtonContent
        {
            get { return (string)GetValue(UpdateButtonContentProperty); }
            set { SetValue(UpdateButtonContentProperty, value); }
        }

        public bool UpdateButtonIsEnabled
        {
            get { return (bool)GetValue(UpdateButtonIsEnabledProperty); }
            set { SetValue(UpdateButtonIsEnabledProperty, value); }
        }

        public string CheckAppUpdateButtonContent
        {
            get { return (string)GetValue(CheckAppUpdateButtonContentProperty); }
            set { SetValue(CheckAppUpdateButtonContentProperty, value); }
        }

        public string AppVersionTitleText
        {
            get { return (string)GetValue(AppVersionTitleTextProperty); }
            set { SetValue(AppVersionTitleTextProperty, value); }
        }

        public string AppVersionText
        {
            get { return (string)GetValue(AppVersionTextProperty); }
            set { SetValue(AppVersionTextProperty, value); }
        }

        public Visibility AppVersionVisibility
        {
            get { return (Visibility)GetValue(AppVersionVisibilityProperty); }
            set { SetValue(AppVersionVisibilityProperty, value); }
        }

        public DiskDriveFirmwareUpdatePanel()
        {
            InitializeComponent();

            // In a designer the constructor stops after building the visual tree, so the Loaded
            // handler that moves focus is not attached there.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            Loaded += new RoutedEventHandler(DiskDriveFirmwareUpdatePanel_Loaded);
        }

        /// <summary>
        /// Keeps UpdateButtonIsEnabled the opposite of the argument: true shows the bar and sets
        /// the property false, false hides the bar and sets it true. Each branch writes only when
        /// the value differs, so an unchanged value raises no property change. The
        /// check-for-updates button is not touched in either case.
        /// </summary>
        public void ShowContinuousProgressBar(bool bShowBusyIndicator)
        {
            // Hidden, not Collapsed, so the bar keeps its layout space and nearby elements do not
            // shift when it appears.
            IndicatorProgressBar.Visibility = (bShowBusyIndicator) ? Visibility.Visible : Visibility.Hidden;
            if(!bShowBusyIndicator)
            {
                if (!UpdateButtonIsEnabled)
                    UpdateButtonIsEnabled = true;
            }
            else
            {
                if (UpdateButtonIsEnabled)
                    UpdateButtonIsEnabled = false;
            }
        }

        /// <summary>
        /// Collapsed counts as not visible here, the same as Hidden.
        /// </summary>
        public bool IsContinuousProgressBarVisible()
        {
            return (IndicatorProgressBar.Visibility == Visibility.Visible);
        }

        protected void RaiseUpdateButtonClickEvent()
        {
            // Raised from this control, so the event starts here and bubbles up through its
            // ancestors.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(DiskDriveFirmwareUpdatePanel.UpdateButtonClickEvent);
            RaiseEvent(newEventArgs);
        }

        protected void RaiseCheckAppUpdateButtonClickEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(DiskDriveFirmwareUpdatePanel.CheckAppUpdateButtonClickEvent);
            RaiseEvent(newEventArgs);
        }

        private void DiskDriveFirmwareUpdatePanel_Loaded(object sender, RoutedEventArgs e)
        {
            // Gives the update button keyboard focus once the control is loaded, so keyboard
            // activation reaches it first.
            UpdateButton.Focus();
        }

        private void UpdateButton_Click(object sender, RoutedEventArgs e)
        {
            // Turns the inner button's click into the control's own UpdateButtonClick event; the
            // original Click arguments are not passed on.
            RaiseUpdateButtonClickEvent();
        }

        private void CheckAppUpdateButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseCheckAppUpdateButtonClickEvent();
        }
    }
}
