using System;

namespace Norrano.ComputerSystemHardware.Storage.Controllers
{
    /// <summary>
    /// What a drive reports about itself when it is identified.
    /// </summary>
    public class CommonIdentifyData : ICloneable
    {
        public int PhysicalAddress { get; set; }

        public string ModelNumber { get; set; }

        public string SerialNumber { get; set; }

        public string FirmwareRevision { get; set; }

        public string ControllerID { get; set; }

        /// <summary>
        /// Capacity in GB.
        /// </summary>
        public int Capacity { get; set; }

        public StorageControllerFeatureTypes FeatureFlag { get; set; }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
