/*
 * Runs the dashboard's background workers end to end: secure erase and firmware update against
 * scanned simulated drives, and optimization against a scratch folder. The drive tests scan again
 * after a worker finishes to see its effect. The simulated drives keep their state for the rest of
 * the process, so an erase or update here changes what later scans in the same run return.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using Norrano.ComputerSystemHardware.Storage;
using Norrano.ComputerSystemHardware.Storage.FileSystem;
using Norrano.ComputerSystemHardware.Storage.Metadata;
using SSDDashboard.Utilities;
using Xunit;

namespace SSDDashboard.Tests
{
    public class WorkerTests
    {
        [Fact]
        public async Task SecureEraseWipesTheDrive()
        {
            List<GenericDiskDrive> drives = await Workers.ScanAsync();
            List<string> letters = new List<string>();

            // The drive goes in as the worker's argument, and Result comes back as a bool for
            // success.
            RunWorkerCompletedEventArgs erased = await Workers.RunAsync(new SecureEraseBackgroundWorker(), drives[0]);

            Assert.True((bool)erased.Result);
            (await Workers.ScanAsync())[0].GetLogicalDrives(ref letters);
            Assert.Empty(letters);
        }

        [Fact]
        public async Task SecureEraseNeedsTheFeature()
        {
            GenericDiskDrive withoutSecureErase = (await Workers.ScanAsync())[2];

            // Drive 2 lacks the feature, so the worker completes with false rather than with an
            // error.
            Assert.False((bool)(await Workers.RunAsync(new SecureEraseBackgroundWorker(), withoutSecureErase)).Result);
        }

        [Fact]
        public async Task FirmwareUpdateInstallsTheNewerImageFound()
        {
            GenericDiskDrive gigastorage = (await Workers.ScanAsync())[1];
            string newRevision, newFilePath;

            // For drive 1 the finder returns G1.10 and an image path under the firmware modules
            // directory, at SM2263/G1.10.bin.
            Assert.True(FirmwareBinaryFileFinder.IsLatestExist(gigastorage, out newRevision, out newFilePath));
            Assert.Equal("G1.10", newRevision);
            Assert.Equal(Path.Combine(MetadataFileInfo.GetFirmwareModulesDirectoryPath(), "SM2263/G1.10.bin"), newFilePath);

            FirmwareUpdateBackgroundWorker worker = new FirmwareUpdateBackgroundWorker() { NewFirmwareBinaryFilePath = newFilePath };
            // A null Error means the drive took the image.
            Assert.Null((await Workers.RunAsync(worker, gigastorage)).Error);

            // Updated, the drive reads the new revision, for which no newer image is listed.
            gigastorage = (await Workers.ScanAsync())[1];
            Assert.Equal("G1.10", gigastorage.IdentifyDeviceData.FirmwareRevision);
            // After the update, the finder reports nothing newer for G1.10.
            Assert.False(FirmwareBinaryFileFinder.IsLatestExist(gigastorage, out newRevision, out newFilePath));
            Assert.Equal(string.Empty, newRevision + newFilePath);
        }

        /// <summary>
        /// The Sata drive's image is listed but missing; the SM2262 drive's entry names an image
        /// for SM2263; the drive without a volume has no entry.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(2)]
        [InlineData(3)]
        public async Task NoNewerImageIsFoundWhenNoneFits(int physicalAddress)
        {
            // The value is used as an index into the scanned list.
            GenericDiskDrive drive = (await Workers.ScanAsync())[physicalAddress];
            string newRevision, newFilePath;

            Assert.False(FirmwareBinaryFileFinder.IsLatestExist(drive, out newRevision, out newFilePath));
            // When nothing is found, both outs come back as empty strings, not null.
            Assert.Equal(string.Empty, newRevision);
            Assert.Equal(string.Empty, newFilePath);
        }

        [Fact]
        public async Task FirmwareUpdateRefusesAnImageForAnotherController()
        {
            GenericDiskDrive otherController = (await Workers.ScanAsync())[3];
            FirmwareUpdateBackgroundWorker worker = new FirmwareUpdateBackgroundWorker()
            {
                NewFirmwareBinaryFilePath = Path.Combine(MetadataFileInfo.GetFirmwareModulesDirectoryPath(), "SM2263", "G1.10.bin")
            };

            // The refusal reaches the caller as an InvalidOperationException in Error, and the
            // drive keeps G1.00.
            Assert.IsType<InvalidOperationException>((await Workers.RunAsync(worker, otherController)).Error);
            Assert.Equal("G1.00", (await Workers.ScanAsync())[3].IdentifyDeviceData.FirmwareRevision);
        }

        [Fact]
        public async Task OptimizationWritesAndDeletesTheDummyFile()
        {
            string rootPath = CreateTemporaryFolder();
            OptimizationBackgroundWorker worker = new OptimizationBackgroundWorker();
            int lastPercent = 0;
            // The handler keeps the last percentage reported.
            worker.ProgressChanged += (sender, e) => lastPercent = e.ProgressPercentage;

            RunWorkerCompletedEventArgs optimized = await Workers.RunAsync(worker, new DummyFileConfig() { RootPath = rootPath });

            Assert.Null(optimized.Error);
            Assert.False(optimized.Cancelled);
            // A finished run ends by reporting 100.
            Assert.Equal(100, lastPercent);
            // The dummy file is deleted once it has been written.
            Assert.Empty(Directory.GetFiles(rootPath));
            // Directory.Delete without recursion throws if anything is left, so this also checks
            // the cleanup.
            Directory.Delete(rootPath);
        }

        [Fact]
        public async Task OptimizationStopsWhenCancelled()
        {
            string rootPath = CreateTemporaryFolder();
            OptimizationBackgroundWorker worker = new OptimizationBackgroundWorker();
            // The handler cancels at the first progress report.
            worker.ProgressChanged += (sender, e) => worker.CancelAsync();

            RunWorkerCompletedEventArgs optimized = await Workers.RunAsync(worker, new DummyFileConfig() { RootPath = rootPath });

            Assert.True(optimized.Cancelled);
            // A cancelled run still removes its dummy file.
            Assert.Empty(Directory.GetFiles(rootPath));
            Directory.Delete(rootPath);
        }

        [Fact]
        public async Task OptimizationFailsWithoutAVolume()
        {
            // A null argument in place of a DummyFileConfig ends in an InvalidOperationException.
            Assert.IsType<InvalidOperationException>((await Workers.RunAsync(new OptimizationBackgroundWorker(), null)).Error);
        }

        private static string CreateTemporaryFolder()
        {
            // A random name under the temp path gives each test its own empty folder.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }
    }
}
