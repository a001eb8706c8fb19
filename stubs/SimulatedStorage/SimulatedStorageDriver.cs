// Stand-in for the NORRANO SSDs and the OS storage driver, which cannot be had here. The drives are
// read from SimulatedDrives.xml beside the program, or from the file that the environment variable
// SIMULATED_DRIVES names, and keep their state (erase, new firmware) for the life of the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Norrano.ComputerSystemHardware.Storage.Controllers;
using Norrano.ComputerSystemHardware.Storage.HelperClasses;

namespace Norrano.ComputerSystemHardware.Storage.Simulation
{
    /// <summary>
    /// The driver calls the storage code makes: enumerate, query, secure erase and firmware
    /// download.
    /// </summary>
    internal static class SimulatedStorageDriver
    {
        private const string STR_DATA_FILE_NAME = "SimulatedDrives.xml";
        private const string STR_DATA_FILE_VARIABLE = "SIMULATED_DRIVES";

        private static readonly object s_locker = new object();
        private static List<SimulatedDrive> s_drives;

        /// <summary>
        /// The physical addresses of the attached drives.
        /// </summary>
        public static List<int> EnumerateDrives()
        {
            lock (s_locker)
            {
                return LoadDrives().ConvertAll(drive => drive.Identify.PhysicalAddress);
            }
        }

        /// <summary>
        /// A copy of the drive's current state, or null when no drive has that address.
        /// </summary>
        public static SimulatedDrive Query(int physicalAddress)
        {
            lock (s_locker)
            {
                SimulatedDrive drive = Find(physicalAddress);
                if (drive == null)
                    return null;

                return new SimulatedDrive()
                {
                    Identify = (CommonIdentifyData)drive.Identify.Clone(),
                    BusInterface = drive.BusInterface,
                    ControllerVendor = drive.ControllerVendor,
                    TemperatureSensorCount = drive.TemperatureSensorCount,
                    LogicalDrives = new List<string>(drive.LogicalDrives),
                    SmartAttributes = drive.SmartAttributes.ConvertAll(attribute => (SmartAttribute)attribute.Clone())
                };
            }
        }

        /// <summary>
        /// Wipes the drive: its volumes are gone. False when no drive has that address.
        /// </summary>
        public static bool SecureErase(int physicalAddress)
        {
            lock (s_locker)
            {
                SimulatedDrive drive = Find(physicalAddress);
                if (drive == null)
                    return false;

                drive.LogicalDrives.Clear();
                return true;
            }
        }

        /// <summary>
        /// Installs the image; the drive refuses one that is made for another controller.
        /// </summary>
        public static void DownloadFirmware(int physicalAddress, byte[] image)
        {
            lock (s_locker)
            {
                SimulatedDrive drive = Find(physicalAddress);
                FirmwareImageHeader header = FirmwareImageHeader.Parse(image);

                if (drive == null || header == null || header.ControllerID != drive.Identify.ControllerID)
                    throw new IOException("The drive refused the firmware image.");

                drive.Identify.FirmwareRevision = header.Revision;
            }
        }

        private static SimulatedDrive Find(int physicalAddress)
        {
            return LoadDrives().Find(drive => drive.Identify.PhysicalAddress == physicalAddress);
        }

        private static List<SimulatedDrive> LoadDrives()
        {
            if (s_drives != null)
                return s_drives;

            string dataFilePath = Environment.GetEnvironmentVariable(STR_DATA_FILE_VARIABLE);
            if (string.IsNullOrWhiteSpace(dataFilePath))
                dataFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, STR_DATA_FILE_NAME);

            using (FileStream dataFile = File.OpenRead(dataFilePath))
            {
                s_drives = (List<SimulatedDrive>)new XmlSerializer(typeof(List<SimulatedDrive>), new XmlRootAttribute("SimulatedDrives")).Deserialize(dataFile);
            }

            return s_drives;
        }
    }
}
