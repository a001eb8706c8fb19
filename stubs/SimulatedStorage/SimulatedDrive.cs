// Stand-in for the NORRANO SSDs and the OS storage driver, which cannot be had here: one simulated
// drive as SimulatedDrives.xml describes it. See SimulatedStorageDriver.
using System.Collections.Generic;
using System.Xml.Serialization;
using Norrano.ComputerSystemHardware.Storage.Controllers;

namespace Norrano.ComputerSystemHardware.Storage.Simulation
{
    /// <summary>
    /// The state of one simulated drive.
    /// </summary>
    public class SimulatedDrive
    {
        public CommonIdentifyData Identify { get; set; }

        public StorageBusInterfaceTypes BusInterface { get; set; }

        public StorageControllerVendors ControllerVendor { get; set; }

        public int TemperatureSensorCount { get; set; }

        [XmlArrayItem("Letter")]
        public List<string> LogicalDrives { get; set; }

        [XmlArrayItem("Attribute")]
        public List<SmartAttribute> SmartAttributes { get; set; }
    }
}
