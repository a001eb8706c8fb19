/*
 * Builds the list of drives in a background run: each address the simulated driver enumerates
 * becomes a GenericDiskDrive, whose constructor queries that drive once.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Norrano.ComputerSystemHardware.Storage.Simulation;

namespace Norrano.ComputerSystemHardware.Storage.FileSystem
{
    /// <summary>
    /// Finds the drives; its Result is a List of GenericDiskDrive.
    /// </summary>
    public class ScanStorageBackgroundWorker : BackgroundWorker
    {
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            List<GenericDiskDrive> diskDrives = new List<GenericDiskDrive>();

            foreach (int physicalAddress in SimulatedStorageDriver.EnumerateDrives())
                diskDrives.Add(new GenericDiskDrive(physicalAddress));

            // When no addresses are enumerated, Result is an empty list rather than null.
            e.Result = diskDrives;
        }
    }
}
