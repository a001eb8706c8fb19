using System.Collections.Generic;

namespace Norrano.ComputerSystemHardware.Storage
{
    /// <summary>
    /// Reads the summary values out of a drive's S.M.A.R.T. attributes. Each parse returns false,
    /// and a zero value, when its attribute is missing.
    /// </summary>
    public static class SmartAttributeConverter
    {
        private const int ID_POWER_ON_HOURS = 9;
        private const int ID_GIGASTORAGE_REMAINING_LIFE = 169;
        private const int ID_AVERAGE_ERASE_COUNT = 173;
        private const int ID_TEMPERATURE = 194;
        private const int ID_REMAINING_LIFE = 231;

        /// <summary>
        /// Attribute 9, the power-on hours in its raw value.
        /// </summary>
        public static bool ParsePowerOnTime(StorageBusInterfaceTypes busInterface, List<SmartAttribute> smartAttributes, out int powerOnHours)
        {
            long rawValue = 0;
            bool bFound = FindRawValue(smartAttributes, ID_POWER_ON_HOURS, out rawValue);

            powerOnHours = (int)rawValue;
            return bFound;
        }

        /// <summary>
        /// Attribute 194; the temperature in °C is the raw value's low byte.
        /// </summary>
        public static bool ParseTemperature(StorageBusInterfaceTypes busInterface, List<SmartAttribute> smartAttributes, ref float temperature)
        {
            long rawValue = 0;
            bool bFound = FindRawValue(smartAttributes, ID_TEMPERATURE, out rawValue);

            temperature = rawValue & 0xFF;
            return bFound;
        }

        /// <summary>
        /// The remaining life in percent: attribute 169 on Gigastorage drives, 231 on the others.
        /// </summary>
        public static bool ParseEndurance(GenericDiskDrive diskDrive, List<SmartAttribute> smartAttributes, ref float endurance)
        {
            long rawValue = 0;
            int attributeId = (diskDrive.BusInterface == StorageBusInterfaceTypes.Gigastorage) ? ID_GIGASTORAGE_REMAINING_LIFE : ID_REMAINING_LIFE;
            bool bFound = FindRawValue(smartAttributes, attributeId, out rawValue);

            endurance = rawValue;
            return bFound;
        }

        /// <summary>
        /// Attribute 173, which only Gigastorage drives report.
        /// </summary>
        public static bool ParseAverageEraseCount(StorageControllerVendors controllerVendor, StorageBusInterfaceTypes busInterface, List<SmartAttribute> smartAttributes, out int averageEraseCount)
        {
            long rawValue = 0;
            bool bFound = false;

            if (busInterface == StorageBusInterfaceTypes.Gigastorage)
                bFound = FindRawValue(smartAttributes, ID_AVERAGE_ERASE_COUNT, out rawValue);

            averageEraseCount = (int)rawValue;
            return bFound;
        }

        private static bool FindRawValue(List<SmartAttribute> smartAttributes, int attributeId, out long rawValue)
        {
            SmartAttribute smartAttribute = smartAttributes.Find(attribute => attribute.ID == attributeId);

            rawValue = (smartAttribute != null) ? smartAttribute.RawValue : 0;
            return smartAttribute != null;
        }
    }
}
