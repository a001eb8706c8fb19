namespace Norrano.ComputerSystemHardware.Storage.Controllers.FirmwareModules
{
    /// <summary>
    /// The older metadata entry: the image that updates one revision of a vendor's controllers.
    /// </summary>
    public class FirmwareUpdateCombination
    {
        public StorageControllerVendors ControllerVendor { get; set; }

        public string CurrentVersion { get; set; }

        public FirmwareVersionFile NewVersionFile { get; set; }
    }
}
