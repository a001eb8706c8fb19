/*
 * A user control that keeps a header and a remaining-life value in dependency properties for its
 * markup to bind; the code-behind neither clamps nor formats Value.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norrano.Metro.Storage.Controls
{
    /// <summary>
    /// Interaction logic for DiskDriveEstimatedLifetimeBox.xaml: the life a drive has left, in percent.
    /// </summary>
    public partial class DiskDriveEstimatedLifetimeBox : UserControl
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(DiskDriveEstimatedLifetimeBox), new UIPropertyMetadata("Estimated Life Remaining"));

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// The default is written 0.0 because the property type is double; an int 0 would fail the
        /// type check, and registration would throw.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(DiskDriveEstimatedLifetimeBox), new UIPropertyMetadata(0.0));

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public DiskDriveEstimatedLifetimeBox()
        {
            InitializeComponent();
        }
    }
}
