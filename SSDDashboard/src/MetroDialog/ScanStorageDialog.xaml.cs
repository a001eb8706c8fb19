using System.Windows;
using System.ComponentModel;

using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;

using Norrano.ComputerSystemHardware.Storage.FileSystem;

namespace SSDDashboard.MetroDialog
{
    /// <summary>
    /// Interaction logic for ScanStorageDialog
    /// </summary>
    public partial class ScanStorageDialog : BaseMetroDialog
    {
        private BackgroundWorker m_backgroundWorker = null;

        /// <summary>
        /// Occurs when the storage scan is completed
        /// </summary>
        public event RoutedEventHandler OperationCompleted
        {
            add
            {
                this.AddHandler(ScanStorageDialog.OperationCompletedEvent, value);
            }
            remove
            {
                RemoveHandler(ScanStorageDialog.OperationCompletedEvent, value);
            }
        }

        /// <summary>
        /// Bubbling event raised once per scan. Its OriginalSource carries the worker's
        /// RunWorkerCompletedEventArgs, which holds the Error, Cancelled and Result values.
        /// </summary>
        public static readonly RoutedEvent OperationCompletedEvent =
            EventManager.RegisterRoutedEvent("OperationCompleted", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(ScanStorageDialog));

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ScanStorageDialog" />  class.
        /// </summary>
        /// <param name="parentWindow"></param>
        public ScanStorageDialog(MetroWindow parentWindow)
            : this(parentWindow, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ScanStorageDialog" />  class.
        /// </summary>
        /// <param name="parentWindow"></param>
        /// <param name="settings"></param>
        public ScanStorageDialog(MetroWindow parentWindow, MetroDialogSettings settings)
            : base(parentWindow, settings)
        {
            InitializeComponent();
            // The scan starts on Loaded, not in the constructor, so the dialog is on screen before
            // work begins. A Loaded event starts a new worker unless one is still running.
            this.Loaded += ScanStorageDialog_Loaded;
            this.m_backgroundWorker = null;
        }

        protected void OnOperationCompleted(RunWorkerCompletedEventArgs e)
        {
            // The completion args go in as the routed event's source, so handlers read them from
            // the event args to see errors or cancellation.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ScanStorageDialog.OperationCompletedEvent, e);
            RaiseEvent(newEventArgs);
        }

        private void ScanStorageDialog_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.m_backgroundWorker != null)
            {
                return;
            }

            // Assigned to a plain BackgroundWorker field, so only its completion event is wired;
            // progress is shown by the indeterminate bar only.
            this.m_backgroundWorker = new ScanStorageBackgroundWorker();
            this.m_backgroundWorker.RunWorkerCompleted += ScanStorageBackgroundWorker_RunWorkerCompleted;
            this.m_backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// BackgroundWorker raises RunWorkerCompleted on the thread that started it, here the UI
        /// thread, so raising a routed event from it is allowed.
        /// </summary>
        private void ScanStorageBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) 
        {
            this.OnOperationCompleted(e);
            // The reference is dropped after listeners run, so a later Loaded can start a fresh
            // worker.
            this.m_backgroundWorker = null;
        }
    }
}
