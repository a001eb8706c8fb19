namespace Norrano.ComputerSystemHardware.Storage
{
    /// <summary>
    /// Turns the remaining life of a drive, in percent, into its health level.
    /// </summary>
    public static class StorageEnduranceRule
    {
        /// <summary>
        /// 50 to 100 is Good, 10 to under 50 Caution, 0 to under 10 Warning; any other value is
        /// Unknown.
        /// </summary>
        public static StorageHealthLevels ToLevel(float endurance)
        {
            if (endurance >= 50 && endurance <= 100)
                return StorageHealthLevels.Good;

            if (endurance >= 10 && endurance < 50)
                return StorageHealthLevels.Caution;

            if (endurance >= 0 && endurance < 10)
                return StorageHealthLevels.Warning;

            return StorageHealthLevels.Unknown;
        }
    }
}
