using System;
using System.Diagnostics;

namespace Norrano.Diagnostics
{
    public static class DebugConsole
    {
        /// <summary>
        /// Writes the exception to the console, marked with its entry type.
        /// </summary>
        public static void WriteLine(Exception ex, EventLogEntryType entryType)
        {
            Console.WriteLine("[{0}] {1}", entryType, ex);
        }
    }
}
