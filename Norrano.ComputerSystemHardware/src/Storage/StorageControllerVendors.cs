namespace Norrano.ComputerSystemHardware.Storage
{
    /// <summary>
    /// The maker of a drive's controller; firmware images and metadata entries are kept per vendor.
    /// </summary>
    public enum StorageControllerVendors
    {
        Unknown,
        Phison,
        SiliconMotion
    }
}
