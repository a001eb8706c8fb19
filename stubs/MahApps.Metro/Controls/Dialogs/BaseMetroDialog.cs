// Stand-in for the MahApps.Metro package: a dialog shown in a band across its MetroWindow, drawn in
// the theme's or the accent's colours as its settings say.
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls.Dialogs
{
    public class BaseMetroDialog : ContentControl
    {
        static BaseMetroDialog()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BaseMetroDialog), new FrameworkPropertyMetadata(typeof(BaseMetroDialog)));
        }

        /// <summary>
        /// Without settings, the dialog takes the window's MetroDialogOptions.
        /// </summary>
        public BaseMetroDialog(MetroWindow owningWindow, MetroDialogSettings settings)
        {
            bool bAccented = false;

            DialogSettings = settings ?? owningWindow.MetroDialogOptions;
            bAccented = (DialogSettings.ColorScheme == MetroDialogColorScheme.Accented);
            SetResourceReference(BackgroundProperty, bAccented ? "AccentColorBrush" : "WhiteColorBrush");
            SetResourceReference(ForegroundProperty, bAccented ? "IdealForegroundColorBrush" : "BlackColorBrush");
        }

        public MetroDialogSettings DialogSettings { get; private set; }
    }
}
