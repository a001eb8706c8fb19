// Stand-in for the MahApps.Metro package: the progress bar of the metro dialogs.
using System.Windows.Controls;

namespace MahApps.Metro.Controls
{
    public class MetroProgressBar : ProgressBar
    {
    }
}
