/*
 * Dialog text kinds; the erase panel picks Close on success and Failed otherwise.
 */
namespace SSDDashboard.Utilities
{
    internal enum ShowTextTypes
    {
        None = 0,
        Warning = 1,
        Close = 2,
        Shutdown = 3,
        Reboot = 4,
        Failed = 5
    }
}
