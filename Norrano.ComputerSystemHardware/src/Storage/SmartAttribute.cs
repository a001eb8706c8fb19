using System;

namespace Norrano.ComputerSystemHardware.Storage
{
    /// <summary>
    /// One S.M.A.R.T. attribute of a drive: its decimal ID, its name and its raw value.
    /// </summary>
    public class SmartAttribute : ICloneable
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public long RawValue { get; set; }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// One CSV line, "ID,Name,RawValue" and a line break, as the S.M.A.R.T. export writes it.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0},{1},{2}{3}", this.ID, this.Name, this.RawValue, Environment.NewLine);
        }
    }
}
