using System.Diagnostics;

namespace Norrano.SystemManagement
{
    public class ComputerControl
    {
        /// <summary>
        /// Shuts the computer down at once, or restarts it when restart is true.
        /// </summary>
        public void ShutDown(bool restart)
        {
            Process.Start("shutdown.exe", restart ? "/r /t 0" : "/s /t 0");
        }
    }
}
