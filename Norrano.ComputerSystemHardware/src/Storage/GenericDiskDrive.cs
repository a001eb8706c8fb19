using System.Collections.Generic;
using Norrano.ComputerSystemHardware.Storage.Controllers;
using Norrano.ComputerSystemHardware.Storage.Simulation;

namespace Norrano.ComputerSystemHardware.Storage
{
    /// <summary>
    /// One physical drive found by a scan. The identify data, bus, vendor and sensor count are read
    /// once, when the drive is found; volumes and S.M.A.R.T. are read from the drive on each call.
    /// </summary>
    public class GenericDiskDrive
    {
        internal GenericDiskDrive(int physicalAddress)
        {
            SimulatedDrive device = SimulatedStorageDriver.Query(physicalAddress);

            this.IdentifyDeviceData = device.Identify;
            this.BusInterface = device.BusInterface;
            this.ControllerVendor = device.ControllerVendor;
            this.TemperatureSensorCount = device.TemperatureSensorCount;
        }

        public CommonIdentifyData IdentifyDeviceData { get; private set; }

        public StorageBusInterfaceTypes BusInterface { get; private set; }

        public StorageControllerVendors ControllerVendor { get; private set; }

        public int TemperatureSensorCount { get; private set; }

        /// <summary>
        /// Gives the letters of the drive's volumes, for example "C"; none for a drive without a
        /// volume.
        /// </summary>
        public void GetLogicalDrives(ref List<string> logicalDrives)
        {
            SimulatedDrive device = SimulatedStorageDriver.Query(this.IdentifyDeviceData.PhysicalAddress);

            logicalDrives = (device != null) ? device.LogicalDrives : new List<string>();
        }

        /// <summary>
        /// Reads the drive's S.M.A.R.T. attributes; false when the drive does not answer.
        /// </summary>
        public bool ReadSmart(ref List<SmartAttribute> smartAttributes)
        {
            SimulatedDrive device = SimulatedStorageDriver.Query(this.IdentifyDeviceData.PhysicalAddress);

            if (device == null)
                return false;

            smartAttributes = device.SmartAttributes;
            return true;
        }
    }
}
