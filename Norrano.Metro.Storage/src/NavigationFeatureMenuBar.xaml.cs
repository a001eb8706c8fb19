using System.Windows;
using System.Windows.Controls;
using Norrano.ComputerSystemHardware.Storage.Controllers;

namespace Norrano.Metro.Storage
{
    /// <summary>
    /// Interaction logic for NavigationFeatureMenuBar.xaml: one button per feature view, shown only
    /// while the drive has that feature.
    /// </summary>
    public partial class NavigationFeatureMenuBar : UserControl
    {
        /// <summary>
        /// Raised with DiskDriveFeatureButtonClickRoutedEventArgs once for each change of
        /// FeatureSelection to a feature, whether a click or the host made it.
        /// </summary>
        public static readonly RoutedEvent FeatureButtonClickEvent = EventManager.RegisterRoutedEvent("FeatureButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NavigationFeatureMenuBar));

        /// <summary>
        /// The features whose buttons are shown; None by default, which shows no button.
        /// </summary>
        public static readonly DependencyProperty FeatureFlagProperty = DependencyProperty.Register("FeatureFlag", typeof(StorageControllerFeatureTypes), typeof(NavigationFeatureMenuBar), new UIPropertyMetadata(StorageControllerFeatureTypes.None, OnFeatureFlagChanged));

        /// <summary>
        /// The feature whose button is checked; None checks no button.
        /// </summary>
        public static readonly DependencyProperty FeatureSelectionProperty = DependencyProperty.Register("FeatureSelection", typeof(StorageControllerFeatureTypes), typeof(NavigationFeatureMenuBar), new UIPropertyMetadata(StorageControllerFeatureTypes.None, OnFeatureSelectionChanged));

        public event RoutedEventHandler FeatureButtonClick
        {
            add { AddHandler(FeatureButtonClickEvent, value); }
            remove { RemoveHandler(FeatureButtonClickEvent, value); }
        }

        public StorageControllerFeatureTypes FeatureFlag
        {
            get { return (StorageControllerFeatureTypes)GetValue(FeatureFlagProperty); }
            set { SetValue(FeatureFlagProperty, value); }
        }

        public StorageControllerFeatureTypes FeatureSelection
        {
            get { return (StorageControllerFeatureTypes)GetValue(FeatureSelectionProperty); }
            set { SetValue(FeatureSelectionProperty, value); }
        }

        public NavigationFeatureMenuBar()
        {
            InitializeComponent();
        }

        protected void RaiseFeatureButtonClickEvent(StorageControllerFeatureTypes newFeatureFlag)
        {
            DiskDriveFeatureButtonClickRoutedEventArgs newEventArgs = new DiskDriveFeatureButtonClickRoutedEventArgs(FeatureButtonClickEvent, newFeatureFlag);
            RaiseEvent(newEventArgs);
        }

        private static void OnFeatureFlagChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            NavigationFeatureMenuBar control = (NavigationFeatureMenuBar)obj;

            foreach (RadioButton featureButton in control.LayoutRootStackPanel.Children)
            {
                featureButton.Visibility = control.FeatureFlag.HasFlag((StorageControllerFeatureTypes)featureButton.Tag) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Checking the selected button raises its Checked again, which sets the same selection
        /// and so changes nothing.
        /// </summary>
        private static void OnFeatureSelectionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            NavigationFeatureMenuBar control = (NavigationFeatureMenuBar)obj;
            StorageControllerFeatureTypes newFeatureSelection = (StorageControllerFeatureTypes)args.NewValue;

            foreach (RadioButton featureButton in control.LayoutRootStackPanel.Children)
            {
                featureButton.IsChecked = ((StorageControllerFeatureTypes)featureButton.Tag == newFeatureSelection);
            }

            if (newFeatureSelection != StorageControllerFeatureTypes.None)
            {
                control.RaiseFeatureButtonClickEvent(newFeatureSelection);
            }
        }

        private void FeatureButton_Checked(object sender, RoutedEventArgs e)
        {
            FeatureSelection = (StorageControllerFeatureTypes)((RadioButton)sender).Tag;
        }
    }
}
