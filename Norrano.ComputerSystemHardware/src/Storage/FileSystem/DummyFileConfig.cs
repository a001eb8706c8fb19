namespace Norrano.ComputerSystemHardware.Storage.FileSystem
{
    /// <summary>
    /// Where the optimization writes its dummy data: the root of the drive's volume, e.g. "C:\".
    /// </summary>
    public class DummyFileConfig
    {
        public string RootPath { get; set; }
    }
}
