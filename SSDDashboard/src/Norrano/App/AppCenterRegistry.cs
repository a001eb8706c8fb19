using Microsoft.Win32;

namespace Norrano.App
{
    /// <summary>
    /// The App Center's records, in the registry key SOFTWARE\Norrano\AppCenter\name of the local
    /// machine.
    /// </summary>
    public class AppCenterRegistry
    {
        private const string STR_APP_CENTER_KEY = @"SOFTWARE\Norrano\AppCenter\";
        private const string STR_VERSION_VALUE_NAME = "Version";

        /// <summary>
        /// Gives null when the program has no record.
        /// </summary>
        public void ReadInfo(string applicationName, out AppCenterSubprogram subprogram)
        {
            subprogram = null;

            using (RegistryKey subprogramKey = Registry.LocalMachine.OpenSubKey(STR_APP_CENTER_KEY + applicationName))
            {
                if (subprogramKey != null)
                {
                    subprogram = new AppCenterSubprogram() { Version = subprogramKey.GetValue(STR_VERSION_VALUE_NAME) as string };
                }
            }
        }
    }
}
