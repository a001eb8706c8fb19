/*
 * Carries a StorageControllerFeatureTypes value along with a routed event, so a handler receiving
 * the event can read the feature flag the raiser passed in.
 */
using System.Windows;
using Norrano.ComputerSystemHardware.Storage;
using Norrano.ComputerSystemHardware.Storage.Controllers;

namespace Norrano.Metro.Storage
{
    public class DiskDriveFeatureButtonClickRoutedEventArgs : RoutedEventArgs
    {
        public DiskDriveFeatureButtonClickRoutedEventArgs(RoutedEvent routedEvent, StorageControllerFeatureTypes newFeatureFlag)
            :base(routedEvent)
        {
            NewFeatureFlag = newFeatureFlag;
        }

        public StorageControllerFeatureTypes NewFeatureFlag
        {
            get;
            set;
        }
    }
}
