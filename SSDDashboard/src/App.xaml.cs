using System.Windows;
using MahApps.Metro;

namespace SSDDashboard
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Applies the style MainWindow starts from, the Orange accent on the Light theme, so that
        /// its accent switch finds a style to change, then opens MainWindow.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            ThemeManager.ChangeAppStyle(this, ThemeManager.GetAccent("Orange"), ThemeManager.GetAppTheme("Light"));
            new MainWindow().Show();
        }
    }
}
