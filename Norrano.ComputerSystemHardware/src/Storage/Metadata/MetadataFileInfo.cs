using System;
using System.Collections.Generic;
using System.IO;
using Norrano.ComputerSystemHardware.Storage.Controllers.FirmwareModules;

namespace Norrano.ComputerSystemHardware.Storage.Metadata
{
    /// <summary>
    /// Where the firmware images and their metadata lie, beside the program, and the lookup of a
    /// drive's entry in that metadata.
    /// </summary>
    public static class MetadataFileInfo
    {
        private const string STR_FIRMWARE_MODULES_DIRECTORY_NAME = "FirmwareModules";
        private const string STR_METADATA_FILE_NAME = "Metadata.xml";

        public static string GetFirmwareModulesDirectoryPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, STR_FIRMWARE_MODULES_DIRECTORY_NAME);
        }

        public static string GetFilePath()
        {
            return Path.Combine(GetFirmwareModulesDirectoryPath(), STR_METADATA_FILE_NAME);
        }

        /// <summary>
        /// The index of the entry for the vendor and its current revision, or -1.
        /// </summary>
        public static int IndexOf(List<FirmwareUpdateCombination> firmwareUpdateCombinations, StorageControllerVendors controllerVendor, string currentRevision)
        {
            return firmwareUpdateCombinations.FindIndex(combination =>
                combination.ControllerVendor == controllerVendor && combination.CurrentVersion == currentRevision);
        }

        /// <summary>
        /// The index of the entry for the vendor that lists the current revision, or -1.
        /// </summary>
        public static int IndexOf(List<FirmwareUpdateCombinationV2> firmwareUpdateCombinations, StorageControllerVendors controllerVendor, string currentRevision)
        {
            return firmwareUpdateCombinations.FindIndex(combination =>
                combination.ControllerVendor == controllerVendor && combination.CurrentVersions != null && combination.CurrentVersions.Contains(currentRevision));
        }
    }
}
