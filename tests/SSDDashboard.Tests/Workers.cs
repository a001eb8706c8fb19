/*
 * Turns the event-based completion of a BackgroundWorker into a task that tests can await, and
 * builds a drive scan on top of that.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Norrano.ComputerSystemHardware.Storage;
using Norrano.ComputerSystemHardware.Storage.FileSystem;

namespace SSDDashboard.Tests
{
    /// <summary>
    /// Runs a worker as the dashboard does and hands back its completion.
    /// </summary>
    internal static class Workers
    {
        public static Task<RunWorkerCompletedEventArgs> RunAsync(BackgroundWorker worker, object argument = null)
        {
            TaskCompletionSource<RunWorkerCompletedEventArgs> completion = new TaskCompletionSource<RunWorkerCompletedEventArgs>();

            // The handler is attached before the start so the completion cannot be missed; a
            // second completion on the same worker would make SetResult throw.
            worker.RunWorkerCompleted += (sender, e) => completion.SetResult(e);
            worker.RunWorkerAsync(argument);
            return completion.Task;
        }

        public static async Task<List<GenericDiskDrive>> ScanAsync()
        {
            // If the scan failed, reading Result rethrows the worker's error instead of returning
            // a list.
            return (List<GenericDiskDrive>)(await RunAsync(new ScanStorageBackgroundWorker())).Result;
        }
    }
}
