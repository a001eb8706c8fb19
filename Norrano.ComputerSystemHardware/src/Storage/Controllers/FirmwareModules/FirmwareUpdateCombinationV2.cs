using System.Collections.Generic;

namespace Norrano.ComputerSystemHardware.Storage.Controllers.FirmwareModules
{
    /// <summary>
    /// A metadata entry: the image that updates any of the listed revisions of a vendor's
    /// controllers.
    /// </summary>
    public class FirmwareUpdateCombinationV2
    {
        public StorageControllerVendors ControllerVendor { get; set; }

        public List<string> CurrentVersions { get; set; }

        public FirmwareVersionFile NewVersionFile { get; set; }
    }
}
