using System.ComponentModel;
using Norrano.ComputerSystemHardware.Storage.Controllers;
using Norrano.ComputerSystemHardware.Storage.Simulation;

namespace Norrano.ComputerSystemHardware.Storage.FileSystem
{
    /// <summary>
    /// Erases the drive given as argument; its Result is false for a drive without the SecureErase
    /// feature, otherwise whether the drive was wiped.
    /// </summary>
    public class SecureEraseBackgroundWorker : BackgroundWorker
    {
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            GenericDiskDrive diskDrive = (GenericDiskDrive)e.Argument;

            if (!diskDrive.IdentifyDeviceData.FeatureFlag.HasFlag(StorageControllerFeatureTypes.SecureErase))
            {
                e.Result = false;
                return;
            }

            e.Result = SimulatedStorageDriver.SecureErase(diskDrive.IdentifyDeviceData.PhysicalAddress);
        }
    }
}
