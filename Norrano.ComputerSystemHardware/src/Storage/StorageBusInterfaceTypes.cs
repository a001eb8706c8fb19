namespace Norrano.ComputerSystemHardware.Storage
{
    /// <summary>
    /// The bus a drive is attached by. Undefined is the default value.
    /// </summary>
    public enum StorageBusInterfaceTypes
    {
        Undefined,
        Sata,
        Gigastorage
    }
}
