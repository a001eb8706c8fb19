namespace Norrano.ComputerSystemHardware.Storage
{
    /// <summary>
    /// The health of a drive as StorageEnduranceRule derives it from the remaining life.
    /// </summary>
    public enum StorageHealthLevels
    {
        Unknown,
        Good,
        Caution,
        Warning
    }
}
