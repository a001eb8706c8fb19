using System;

namespace Norrano.ComputerSystemHardware.Storage.Controllers
{
    /// <summary>
    /// What a drive's controller offers. The first five name the dashboard's views; Activaied marks a
    /// drive that may be erased, IsOptimizationSupport one that may be optimized.
    /// </summary>
    [Flags]
    public enum StorageControllerFeatureTypes
    {
        None = 0,
        QuickView = 1,
        Smart = 2,
        SecureErase = 4,
        Optimization = 8,
        UpdateFirmware = 16,
        Activaied = 32,
        IsOptimizationSupport = 64
    }
}
