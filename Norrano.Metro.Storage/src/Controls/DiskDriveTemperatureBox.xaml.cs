/*
 * A user control that shows a drive's temperature under a header; Header defaults to "Temperature"
 * and Value to 0, and both are dependency properties so that markup and the host can bind them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norrano.Metro.Storage.Controls
{
    /// <summary>
    /// Interaction logic for DiskDriveTemperatureBox.xaml: the temperature of a drive in °C.
    /// </summary>
    public partial class DiskDriveTemperatureBox : UserControl
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(DiskDriveTemperatureBox), new UIPropertyMetadata("Temperature"));

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// The default has to be 0.0f, a float, because WPF throws when a registered default's type
        /// differs from the property's type, as an int 0 would.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(float), typeof(DiskDriveTemperatureBox), new UIPropertyMetadata(0.0f));

        public float Value
        {
            get { return (float)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public DiskDriveTemperatureBox()
        {
            InitializeComponent();
        }
    }
}
