/*
 * Decides whether a firmware image is available for a drive by reading a metadata list of update
 * entries, finding the entry that matches the drive's controller vendor and current firmware
 * revision, and joining that entry's relative path to the firmware modules directory.
 * IsLatestExist is the entry point. It gets a candidate revision and path from
 * ReadNewFirmwareFilePathEx, then accepts them only if both are non-blank, the file is on disk and
 * FirmwareBinaryInspector.IsSameModel agrees. The two Read methods run the same steps and differ
 * only in the entry type they deserialize. Nothing is cached, so every call reads the metadata
 * file again.
 */
using System.Collections.Generic;
using System.IO;
using Norrano.ComputerSystemHardware.Storage;
using Norrano.ComputerSystemHardware.Storage.Controllers;
using Norrano.ComputerSystemHardware.Storage.Controllers.FirmwareModules;
using Norrano.ComputerSystemHardware.Storage.Metadata;
using Norrano.Xml;

namespace SSDDashboard.Utilities
{
    internal static class FirmwareBinaryFileFinder
    {
        /// <summary>
        /// Overload for callers that only need the yes/no answer; the found revision and path are
        /// discarded.
        /// </summary>
        public static bool IsLatestExist(GenericDiskDrive targetDiskDrive)
        {
            string newFirmwareBinaryRevision, newFirmwareBinaryFilePath;

            return IsLatestExist(targetDiskDrive, out newFirmwareBinaryRevision, out newFirmwareBinaryFilePath);
        }

        /// <summary>
        /// Returns true only when every check passes; on any failure both out values stay empty
        /// strings, never null. No revision comparison happens here, so which entry counts as a
        /// match rests on MetadataFileInfo.IndexOf.
        /// </summary>
        public static bool IsLatestExist(GenericDiskDrive targetDiskDrive, out string pNewFirmwareBinaryRevision, out string pNewFirmwareBinaryFilePath)
        {
            bool isLatestExist = false;

            string metadataFilePath = string.Empty;
            string newFirmwareRevision = string.Empty;
            string newFirmwareBinaryFilePath = string.Empty;

            pNewFirmwareBinaryRevision = string.Empty;
            pNewFirmwareBinaryFilePath = string.Empty;

            // A null drive returns false before the metadata path is even resolved.
            if (targetDiskDrive == null)
                return isLatestExist;

            metadataFilePath = MetadataFileInfo.GetFilePath();

            // Without a metadata file no update is offered; the read call is skipped entirely in
            // that case.
            if (File.Exists(metadataFilePath) == true)
            {
                // Uses the V2 metadata format; both out values come back empty when no entry
                // matches.
                ReadNewFirmwareFilePathEx(
                    targetDiskDrive.ControllerVendor,
                    targetDiskDrive.IdentifyDeviceData.FirmwareRevision,
                    metadataFilePath, out newFirmwareRevision, out newFirmwareBinaryFilePath);

                // The blank checks keep File.Exists away from an empty path, and because &&
                // short-circuits, IsSameModel runs only for a file that exists. A file on disk is
                // still rejected when IsSameModel returns false for the drive's vendor, controller
                // ID and current revision.
                if (string.IsNullOrEmpty(newFirmwareBinaryFilePath) == false && string.IsNullOrWhiteSpace(newFirmwareBinaryFilePath) == false &&
                    string.IsNullOrEmpty(newFirmwareRevision) == false && string.IsNullOrWhiteSpace(newFirmwareRevision) == false &&
                    File.Exists(newFirmwareBinaryFilePath) == true && FirmwareBinaryInspector.IsSameModel(
                    targetDiskDrive.ControllerVendor, targetDiskDrive.IdentifyDeviceData.ControllerID, targetDiskDrive.IdentifyDeviceData.FirmwareRevision, newFirmwareBinaryFilePath) == true)
                {
                    // The out values are set only together with the true result, never on a
                    // partial match.
                    pNewFirmwareBinaryRevision = newFirmwareRevision;
                    pNewFirmwareBinaryFilePath = newFirmwareBinaryFilePath;

                    isLatestExist = true;
                }
            }

            return isLatestExist;
        }

        /// <summary>
        /// Looks up the update entry for a vendor and firmware revision in the older metadata
        /// format. Both outputs stay empty on each early return: Unknown vendor, blank revision or
        /// path, missing file, failed or empty read, or no matching entry.
        /// </summary>
        public static void ReadNewFirmwareFilePath(
            StorageControllerVendors sourceControllerVendor,
            string sourceFirmwareRevision,
            string sourceMetadataFilePath,
            out string destinationBinaryFirmwareRevision,
            out string destinationBinaryFilePath)
        {
            GenericConfigurationFile<List<FirmwareUpdateCombination>> firmwareUpdateCombinations = null;
            List<FirmwareUpdateCombination> updateFirmwareCombinationList = null;

            int firmwareUpdateCombinationIndex = -1;

            destinationBinaryFirmwareRevision = string.Empty;
            destinationBinaryFilePath = string.Empty;

            if (sourceControllerVendor == StorageControllerVendors.Unknown)
                return;

            if (string.IsNullOrEmpty(sourceFirmwareRevision) == true || string.IsNullOrWhiteSpace(sourceFirmwareRevision) == true)
                return;

            if (string.IsNullOrEmpty(sourceMetadataFilePath) == true || string.IsNullOrWhiteSpace(sourceMetadataFilePath) == true)
                return;

            if (File.Exists(sourceMetadataFilePath) == false)
                return;

            firmwareUpdateCombinations = new GenericConfigurationFile<List<FirmwareUpdateCombination>>(sourceMetadataFilePath);

            // Read takes the list by ref, so it must be a non-null list before the call; a false
            // result leaves both outputs empty.
            updateFirmwareCombinationList = new List<FirmwareUpdateCombination>();

            if (firmwareUpdateCombinations.Read(ref updateFirmwareCombinationList) == false)
                return;

            if (updateFirmwareCombinationList.Count == 0)
                return;

            // IndexOf signals no match with -1, and that is the only value treated as a miss.
            firmwareUpdateCombinationIndex = MetadataFileInfo.IndexOf(updateFirmwareCombinationList, sourceControllerVendor, sourceFirmwareRevision);

            if (firmwareUpdateCombinationIndex == -1)
                return;

            destinationBinaryFirmwareRevision = updateFirmwareCombinationList[firmwareUpdateCombinationIndex].NewVersionFile.NewVersion;
            // Joins the modules directory with the entry's relative path, e.g. D:\fw and
            // model\image.bin give D:\fw\model\image.bin. If the relative path is rooted,
            // Path.Combine returns it unchanged and the directory is ignored. The file's existence
            // is not checked here.
            destinationBinaryFilePath = Path.Combine(MetadataFileInfo.GetFirmwareModulesDirectoryPath(), updateFirmwareCombinationList[firmwareUpdateCombinationIndex].NewVersionFile.RelativePath);
        }

        /// <summary>
        /// Same lookup as ReadNewFirmwareFilePath but deserializes FirmwareUpdateCombinationV2
        /// entries; this is the variant IsLatestExist calls.
        /// </summary>
        public static void ReadNewFirmwareFilePathEx(
            StorageControllerVendors sourceControllerVendor,
            string sourceFirmwareRevision,
            string sourceMetadataFilePath,
            out string destinationBinaryFirmwareRevision,
            out string destinationBinaryFilePath)
        {
            GenericConfigurationFile<List<FirmwareUpdateCombinationV2>> firmwareUpdateCombinations = null;
            List<FirmwareUpdateCombinationV2> updateFirmwareCombinationList = null;

            int firmwareUpdateCombinationIndex = -1;

            destinationBinaryFirmwareRevision = string.Empty;
            destinationBinaryFilePath = string.Empty;

            if (sourceControllerVendor == StorageControllerVendors.Unknown)
                return;

            if (string.IsNullOrEmpty(sourceFirmwareRevision) == true || string.IsNullOrWhiteSpace(sourceFirmwareRevision) == true)
                return;

            if (string.IsNullOrEmpty(sourceMetadataFilePath) == true || string.IsNullOrWhiteSpace(sourceMetadataFilePath) == true)
                return;

            if (File.Exists(sourceMetadataFilePath) == false)
                return;

            firmwareUpdateCombinations = new GenericConfigurationFile<List<FirmwareUpdateCombinationV2>>(sourceMetadataFilePath);

            updateFirmwareCombinationList = new List<FirmwareUpdateCombinationV2>();

            if (firmwareUpdateCombinations.Read(ref updateFirmwareCombinationList) == false)
                return;

            if (updateFirmwareCombinationList.Count == 0)
                return;

            firmwareUpdateCombinationIndex = MetadataFileInfo.IndexOf(updateFirmwareCombinationList, sourceControllerVendor, sourceFirmwareRevision);

            if (firmwareUpdateCombinationIndex == -1)
                return;

            // Revision and path are taken from the same entry, so they always describe one image.
            destinationBinaryFirmwareRevision = updateFirmwareCombinationList[firmwareUpdateCombinationIndex].NewVersionFile.NewVersion;
            destinationBinaryFilePath = Path.Combine(MetadataFileInfo.GetFirmwareModulesDirectoryPath(), updateFirmwareCombinationList[firmwareUpdateCombinationIndex].NewVersionFile.RelativePath);
        }
    }
}
