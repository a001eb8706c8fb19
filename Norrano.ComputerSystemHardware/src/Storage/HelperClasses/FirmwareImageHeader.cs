using System;
using System.Text;

namespace Norrano.ComputerSystemHardware.Storage.HelperClasses
{
    /// <summary>
    /// The first line of a firmware image, in ASCII: NORRANO-FW;vendor;controller ID;revision.
    /// </summary>
    public class FirmwareImageHeader
    {
        private const string STR_SIGNATURE = "NORRANO-FW";

        public string Vendor { get; private set; }

        public string ControllerID { get; private set; }

        public string Revision { get; private set; }

        /// <summary>
        /// Returns null when the image does not start with a header line.
        /// </summary>
        public static FirmwareImageHeader Parse(byte[] image)
        {
            int lineLength = Array.IndexOf(image, (byte)'\n');
            string[] fields = Encoding.ASCII.GetString(image, 0, (lineLength < 0) ? image.Length : lineLength).TrimEnd('\r').Split(';');

            if (fields.Length != 4 || fields[0] != STR_SIGNATURE)
                return null;

            return new FirmwareImageHeader() { Vendor = fields[1], ControllerID = fields[2], Revision = fields[3] };
        }
    }
}
