/*
 * A user control that holds a version string in the VersionText dependency property, which stays
 * the empty string until a caller or binding sets it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norrano.Metro.Storage.Controls
{
    /// <summary>
    /// Interaction logic for APPVersionTextBlock.xaml: the version of the application.
    /// </summary>
    public partial class APPVersionTextBlock : UserControl
    {
        /// <summary>
        /// The accessors below only forward to GetValue and SetValue, so bindings that set the
        /// value directly bypass them.
        /// </summary>
        public static readonly DependencyProperty VersionTextProperty = DependencyProperty.Register("VersionText", typeof(string), typeof(APPVersionTextBlock), new UIPropertyMetadata(string.Empty));

        public string VersionText
        {
            get { return (string)GetValue(VersionTextProperty); }
            set { SetValue(VersionTextProperty, value); }
        }

        public APPVersionTextBlock()
        {
            InitializeComponent();
        }
    }
}
