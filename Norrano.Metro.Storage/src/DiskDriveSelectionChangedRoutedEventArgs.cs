/*
 * Carries the previous and new disk drive selection indexes with a routed event, so a handler can
 * compare them; both properties can also be changed after construction.
 */
using System.Windows;

namespace Norrano.Metro.Storage
{
    public class DiskDriveSelectionChangedRoutedEventArgs : RoutedEventArgs
    {
        public DiskDriveSelectionChangedRoutedEventArgs(RoutedEvent routedEvent, int oldDiskDriveSelection, int newDiskDriveSelection)
            : base(routedEvent)
        {
            PreviousSelection = oldDiskDriveSelection;
            NewSelection = newDiskDriveSelection;
        }

        public int PreviousSelection
        {
            get;
            set;
        }

        public int NewSelection
        {
            get;
            set;
        }
    }        
}
