namespace Norrano.ComputerSystemHardware.Storage
{
    /// <summary>
    /// The maker of a drive.
    /// </summary>
    public enum StorageManufacturers
    {
        Unknown,
        Norrano
    }
}
