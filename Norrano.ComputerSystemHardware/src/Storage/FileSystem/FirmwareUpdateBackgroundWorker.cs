using System;
using System.ComponentModel;
using System.IO;
using Norrano.ComputerSystemHardware.Storage.Controllers;
using Norrano.ComputerSystemHardware.Storage.Controllers.FirmwareModules;
using Norrano.ComputerSystemHardware.Storage.Simulation;

namespace Norrano.ComputerSystemHardware.Storage.FileSystem
{
    /// <summary>
    /// Sends the image at NewFirmwareBinaryFilePath to the drive given as argument. An image that
    /// is not made for the drive fails the run with an exception.
    /// </summary>
    public class FirmwareUpdateBackgroundWorker : BackgroundWorker
    {
        public string NewFirmwareBinaryFilePath { get; set; }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            GenericDiskDrive diskDrive = (GenericDiskDrive)e.Argument;
            CommonIdentifyData identifyData = diskDrive.IdentifyDeviceData;

            if (!FirmwareBinaryInspector.IsSameModel(diskDrive.ControllerVendor, identifyData.ControllerID, identifyData.FirmwareRevision, this.NewFirmwareBinaryFilePath))
                throw new InvalidOperationException("The firmware image is not made for this drive.");

            SimulatedStorageDriver.DownloadFirmware(identifyData.PhysicalAddress, File.ReadAllBytes(this.NewFirmwareBinaryFilePath));
        }
    }
}
