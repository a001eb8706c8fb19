namespace Norrano.ComputerSystemHardware.Storage.Controllers.FirmwareModules
{
    /// <summary>
    /// A firmware image of the firmware modules directory: the revision it installs and its path
    /// relative to that directory.
    /// </summary>
    public class FirmwareVersionFile
    {
        public string NewVersion { get; set; }

        public string RelativePath { get; set; }
    }
}
