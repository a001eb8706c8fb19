/*
 * The kind of product a drive is; Unknown is the default.
 */
namespace Norrano.ComputerSystemHardware.Storage
{
    public enum StorageProductTypes
    {
        Unknown,
        SSD
    }
}
