/*
 * A user control that keeps a header and a health word in dependency properties for its markup to
 * bind; the code-behind sets neither.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norrano.Metro.Storage.Controls
{
    /// <summary>
    /// Interaction logic for DiskDriveHealthBox.xaml: the health of a drive as a word.
    /// </summary>
    public partial class DiskDriveHealthBox : UserControl
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(DiskDriveHealthBox), new UIPropertyMetadata("Drive Health"));

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Text reads "Good" until a caller sets it, whatever the drive's state, so a box that is
        /// never filled still says Good.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(DiskDriveHealthBox), new UIPropertyMetadata("Good"));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public DiskDriveHealthBox()
        {
            InitializeComponent();
        }
    }
}
