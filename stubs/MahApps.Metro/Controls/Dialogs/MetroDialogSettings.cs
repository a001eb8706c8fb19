// Stand-in for the MahApps.Metro package: the settings of a metro dialog and the values they take.
namespace MahApps.Metro.Controls.Dialogs
{
    /// <summary>
    /// Theme draws a dialog in the theme's colours, Accented in the accent colour.
    /// </summary>
    public enum MetroDialogColorScheme
    {
        Theme,
        Accented
    }

    public enum MessageDialogStyle
    {
        Affirmative,
        AffirmativeAndNegative
    }

    public enum MessageDialogResult
    {
        Negative,
        Affirmative
    }

    public class MetroDialogSettings
    {
        public MetroDialogSettings()
        {
            AffirmativeButtonText = "OK";
            NegativeButtonText = "Cancel";
            ColorScheme = MetroDialogColorScheme.Theme;
        }

        public string AffirmativeButtonText { get; set; }

        public string NegativeButtonText { get; set; }

        public MetroDialogColorScheme ColorScheme { get; set; }

        /// <summary>
        /// Whether the window may close while this dialog is shown.
        /// </summary>
        public bool OwnerCanCloseWithDialog { get; set; }
    }
}
