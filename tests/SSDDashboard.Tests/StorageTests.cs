/*
 * Checks the storage layer against the simulated drives: the bus type of each scanned drive, SMART
 * parsing for each bus, the endurance-to-health bands, the firmware metadata lookup, metadata file
 * reading and the firmware image header check. Each drive test takes a fresh scan from
 * Workers.ScanAsync and picks a drive by its place in the returned list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Norrano.ComputerSystemHardware.Storage;
using Norrano.ComputerSystemHardware.Storage.Controllers.FirmwareModules;
using Norrano.ComputerSystemHardware.Storage.Metadata;
using Norrano.Xml;
using Xunit;

namespace SSDDashboard.Tests
{
    public class StorageTests
    {
        [Fact]
        public async Task ScanReturnsTheSimulatedDrives()
        {
            List<GenericDiskDrive> drives = await Workers.ScanAsync();

            // The other tests pick drives by index 0 to 3, so this order decides which drive each
            // index means: 0 and 2 are Sata, 1 and 3 are Gigastorage.
            Assert.Equal(new[] { "NRS500A0000001", "NRG700B0000002", "NRS300C0000003", "NRG500D0000004" },
                         drives.Select(drive => drive.IdentifyDeviceData.SerialNumber));
            Assert.Equal(new[] { StorageBusInterfaceTypes.Sata, StorageBusInterfaceTypes.Gigastorage, StorageBusInterfaceTypes.Sata, StorageBusInterfaceTypes.Gigastorage },
                         drives.Select(drive => drive.BusInterface).ToArray());
        }

        [Fact]
        public async Task SataSmartIsParsed()
        {
            // Index 0 is the Sata drive NRS500A0000001.
            GenericDiskDrive sata = (await Workers.ScanAsync())[0];
            List<SmartAttribute> smart = new List<SmartAttribute>();
            int powerOnHours, eraseCount;
            // Temperature and endurance go in by ref, so they need a starting value; powerOnHours
            // and eraseCount are out parameters and need none.
            float temperature = 0, endurance = 0;

            Assert.True(sata.ReadSmart(ref smart));
            Assert.True(SmartAttributeConverter.ParsePowerOnTime(sata.BusInterface, smart, out powerOnHours));
            Assert.Equal(1520, powerOnHours);
            Assert.True(SmartAttributeConverter.ParseTemperature(sata.BusInterface, smart, ref temperature));
            Assert.Equal(33f, temperature);
            Assert.True(SmartAttributeConverter.ParseEndurance(sata, smart, ref endurance));
            Assert.Equal(98f, endurance);
            // The Sata drive yields no average erase count, so this parser reports false.
            Assert.False(SmartAttributeConverter.ParseAverageEraseCount(sata.ControllerVendor, sata.BusInterface, smart, out eraseCount));
            // An attribute prints as its ID, name and value joined by commas, with a line break at
            // the end: 231, SSD Life Left, 98.
            Assert.Equal("231,SSD Life Left,98" + Environment.NewLine, smart.Single(attribute => attribute.ID == 231).ToString());
        }

        [Fact]
        public async Task GigastorageSmartIsParsed()
        {
            // Index 1 is the Gigastorage drive NRG700B0000002.
            GenericDiskDrive gigastorage = (await Workers.ScanAsync())[1];
            List<SmartAttribute> smart = new List<SmartAttribute>();
            int eraseCount;
            float temperature = 0, endurance = 0;

            Assert.True(gigastorage.ReadSmart(ref smart));
            Assert.True(SmartAttributeConverter.ParseEndurance(gigastorage, smart, ref endurance));
            Assert.Equal(87f, endurance);
            // Unlike the Sata drive, this one yields an erase count, 143.
            Assert.True(SmartAttributeConverter.ParseAverageEraseCount(gigastorage.ControllerVendor, gigastorage.BusInterface, smart, out eraseCount));
            Assert.Equal(143, eraseCount);
            Assert.True(SmartAttributeConverter.ParseTemperature(gigastorage.BusInterface, smart, ref temperature));
            Assert.Equal(41f, temperature);

            // A Gigastorage drive reads its life from 169 only, not from the Sata attribute 231.
            endurance = 5;
            Assert.False(SmartAttributeConverter.ParseEndurance(gigastorage, new List<SmartAttribute>() { new SmartAttribute() { ID = 231, RawValue = 50 } }, ref endurance));
            // A failed parse resets the ref value to 0 rather than leaving the 5 set above.
            Assert.Equal(0f, endurance);
        }

        [Fact]
        public async Task MissingSmartAttributesAreNotParsed()
        {
            // Index 2 is the second Sata drive, whose SMART data yields no temperature.
            GenericDiskDrive withoutSensor = (await Workers.ScanAsync())[2];
            List<SmartAttribute> smart = new List<SmartAttribute>();
            int powerOnHours;
            float temperature = 20;

            // The result of the read is not asserted; only what the parsers make of the list
            // matters.
            withoutSensor.ReadSmart(ref smart);
            Assert.False(SmartAttributeConverter.ParseTemperature(withoutSensor.BusInterface, smart, ref temperature));
            // As with endurance, the failed parse overwrites the starting 20 with 0.
            Assert.Equal(0f, temperature);
            // An empty attribute list gives false for power-on time.
            Assert.False(SmartAttributeConverter.ParsePowerOnTime(withoutSensor.BusInterface, new List<SmartAttribute>(), out powerOnHours));
        }

        /// <summary>
        /// Traced from the data: 50 to 100 is Good, 10 up to below 50 is Caution, 0 up to below 10
        /// is Warning; 0 and 100 are inside, while -0.1 and 100.1 fall outside and give Unknown.
        /// </summary>
        [Theory]
        [InlineData(100f, StorageHealthLevels.Good)]
        [InlineData(50f, StorageHealthLevels.Good)]
        [InlineData(49.9f, StorageHealthLevels.Caution)]
        [InlineData(10f, StorageHealthLevels.Caution)]
        [InlineData(9.9f, StorageHealthLevels.Warning)]
        [InlineData(0f, StorageHealthLevels.Warning)]
        [InlineData(-0.1f, StorageHealthLevels.Unknown)]
        [InlineData(100.1f, StorageHealthLevels.Unknown)]
        public void HealthFollowsTheEnduranceRule(float endurance, StorageHealthLevels expected)
        {
            Assert.Equal(expected, StorageEnduranceRule.ToLevel(endurance));
        }

        [Fact]
        public void MetadataLookupMatchesVendorAndRevision()
        {
            // These entries match on vendor plus a single CurrentVersion.
            List<FirmwareUpdateCombination> combinations = new List<FirmwareUpdateCombination>()
            {
                new FirmwareUpdateCombination() { ControllerVendor = StorageControllerVendors.Phison, CurrentVersion = "G1.00" },
                new FirmwareUpdateCombination() { ControllerVendor = StorageControllerVendors.SiliconMotion, CurrentVersion = "G1.00" }
            };
            // The first entry sets no CurrentVersions at all, so the lookup has to pass over it;
            // the second lists two versions.
            List<FirmwareUpdateCombinationV2> combinationsV2 = new List<FirmwareUpdateCombinationV2>()
            {
                new FirmwareUpdateCombinationV2() { ControllerVendor = StorageControllerVendors.SiliconMotion },
                new FirmwareUpdateCombinationV2() { ControllerVendor = StorageControllerVendors.SiliconMotion, CurrentVersions = new List<string>() { "G0.90", "G1.00" } }
            };

            // Entry 0 has the right version but the wrong vendor, so the match is entry 1; with
            // G0.90, no entry matches.
            Assert.Equal(1, MetadataFileInfo.IndexOf(combinations, StorageControllerVendors.SiliconMotion, "G1.00"));
            Assert.Equal(-1, MetadataFileInfo.IndexOf(combinations, StorageControllerVendors.SiliconMotion, "G0.90"));
            // Entry 0 is passed over even though its vendor matches; entry 1 holds G0.90 in its
            // list.
            Assert.Equal(1, MetadataFileInfo.IndexOf(combinationsV2, StorageControllerVendors.SiliconMotion, "G0.90"));
            Assert.Equal(-1, MetadataFileInfo.IndexOf(combinationsV2, StorageControllerVendors.Phison, "G1.00"));
            // A version that is absent from every list gives -1.
            Assert.Equal(-1, MetadataFileInfo.IndexOf(combinationsV2, StorageControllerVendors.SiliconMotion, "G1.10"));
        }

        [Fact]
        public void MetadataThatIsMissingOrInTheOtherFormIsNotRead()
        {
            List<FirmwareUpdateCombination> combinations = new List<FirmwareUpdateCombination>();

            // Reading the metadata file as a list of the first combination type fails, and so does
            // reading a path that does not exist; neither call puts anything into the list.
            Assert.False(new GenericConfigurationFile<List<FirmwareUpdateCombination>>(MetadataFileInfo.GetFilePath()).Read(ref combinations));
            Assert.False(new GenericConfigurationFile<List<FirmwareUpdateCombination>>(MetadataFileInfo.GetFilePath() + ".missing").Read(ref combinations));
            Assert.Empty(combinations);
        }

        [Fact]
        public void FirmwareImageMustFitTheDrive()
        {
            string image = Path.GetTempFileName();
            try
            {
                // The header is the first line, with fields split by semicolons: marker, vendor,
                // controller and revision; the rest is payload.
                File.WriteAllText(image, "NORRANO-FW;SiliconMotion;SM2263;G1.10\r\npayload");
                // Vendor and controller match and the current G1.00 differs from the image's
                // G1.10, so the image fits.
                Assert.True(FirmwareBinaryInspector.IsSameModel(StorageControllerVendors.SiliconMotion, "SM2263", "G1.00", image));
                // When the current revision equals the image's, the check fails; the next two
                // lines change only the controller, then only the vendor.
                Assert.False(FirmwareBinaryInspector.IsSameModel(StorageControllerVendors.SiliconMotion, "SM2263", "G1.10", image));
                Assert.False(FirmwareBinaryInspector.IsSameModel(StorageControllerVendors.SiliconMotion, "SM2262", "G1.00", image));
                Assert.False(FirmwareBinaryInspector.IsSameModel(StorageControllerVendors.Phison, "SM2263", "G1.00", image));

                File.WriteAllText(image, "SiliconMotion;SM2263;G1.10");
                // Without the NORRANO-FW marker no header is recognised, even though the fields
                // match.
                Assert.False(FirmwareBinaryInspector.IsSameModel(StorageControllerVendors.SiliconMotion, "SM2263", "G1.00", image));
            }
            finally
            {
                File.Delete(image);
            }

            // Once the file is deleted, the check returns false rather than throwing.
            Assert.False(FirmwareBinaryInspector.IsSameModel(StorageControllerVendors.SiliconMotion, "SM2263", "G1.00", image));
        }
    }
}
