using System.IO;
using Norrano.ComputerSystemHardware.Storage.HelperClasses;

namespace Norrano.ComputerSystemHardware.Storage.Controllers.FirmwareModules
{
    /// <summary>
    /// Checks a firmware image against the drive it is meant for.
    /// </summary>
    public static class FirmwareBinaryInspector
    {
        /// <summary>
        /// True when the image's header names the drive's vendor and controller ID and a revision
        /// other than the current one; false for a missing file or an image without a header.
        /// </summary>
        public static bool IsSameModel(StorageControllerVendors controllerVendor, string controllerId, string currentRevision, string filePath)
        {
            FirmwareImageHeader header = null;

            if (!File.Exists(filePath))
                return false;

            header = FirmwareImageHeader.Parse(File.ReadAllBytes(filePath));
            if (header == null)
                return false;

            return header.Vendor == controllerVendor.ToString() &&
                   header.ControllerID == controllerId &&
                   header.Revision != currentRevision;
        }
    }
}
