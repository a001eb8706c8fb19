// Stand-in for the MahApps.Metro package: a window drawn in the current theme, with a strip in the
// accent colour and a border in the glow brush, that shows the metro dialogs over its content.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MahApps.Metro.Controls.Dialogs;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        /// <summary>
        /// The border's brush while the window is active; NonActiveGlowBrush while it is not.
        /// </summary>
        public static readonly DependencyProperty GlowBrushProperty = DependencyProperty.Register("GlowBrush", typeof(Brush), typeof(MetroWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty NonActiveGlowBrushProperty = DependencyProperty.Register("NonActiveGlowBrush", typeof(Brush), typeof(MetroWindow), new PropertyMetadata(null));

        static MetroWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MetroWindow), new FrameworkPropertyMetadata(typeof(MetroWindow)));
        }

        public MetroWindow()
        {
            MetroDialogOptions = new MetroDialogSettings();
        }

        /// <summary>
        /// The settings of a dialog shown without settings of its own.
        /// </summary>
        public MetroDialogSettings MetroDialogOptions { get; set; }

        public Brush GlowBrush
        {
            get { return (Brush)GetValue(GlowBrushProperty); }
            set { SetValue(GlowBrushProperty, value); }
        }

        public Brush NonActiveGlowBrush
        {
            get { return (Brush)GetValue(NonActiveGlowBrushProperty); }
            set { SetValue(NonActiveGlowBrushProperty, value); }
        }

        internal void AddDialog(BaseMetroDialog dialog)
        {
            DialogContainer.Children.Add(dialog);
            DialogContainer.Visibility = Visibility.Visible;
        }

        internal void RemoveDialog(BaseMetroDialog dialog)
        {
            DialogContainer.Children.Remove(dialog);
            if (DialogContainer.Children.Count == 0)
                DialogContainer.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// A shown dialog keeps the window open unless its settings let the owner close with it.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            foreach (BaseMetroDialog dialog in DialogContainer.Children)
            {
                if (!dialog.DialogSettings.OwnerCanCloseWithDialog)
                    e.Cancel = true;
            }

            base.OnClosing(e);
        }

        private Grid DialogContainer
        {
            get { return (Grid)GetTemplateChild("PART_MetroActiveDialogContainer"); }
        }
    }
}
