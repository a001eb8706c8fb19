// Stand-in for the MahApps.Metro package: drives a progress dialog from any thread.
using System;
using System.Threading.Tasks;
using System.Windows;

namespace MahApps.Metro.Controls.Dialogs
{
    public class ProgressDialogController
    {
        private readonly MetroWindow m_window;
        private readonly SimpleDialog m_dialog;

        internal ProgressDialogController(MetroWindow window, SimpleDialog dialog)
        {
            m_window = window;
            m_dialog = dialog;
            m_dialog.NegativeButton.Click += (sender, e) => IsCanceled = true;
        }

        /// <summary>
        /// Set once the negative button is clicked.
        /// </summary>
        public bool IsCanceled { get; private set; }

        /// <summary>
        /// Shows or hides the negative button.
        /// </summary>
        public void SetCancelable(bool isCancelable)
        {
            Invoke(() => m_dialog.NegativeButton.Visibility = isCancelable ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// A value from 0 to 1.
        /// </summary>
        public void SetProgress(double value)
        {
            Invoke(() => m_dialog.ProgressBar.Value = value);
        }

        public void SetMessage(string message)
        {
            Invoke(() => m_dialog.MessageTextBlock.Text = message);
        }

        public Task CloseAsync()
        {
            Invoke(() => m_window.RemoveDialog(m_dialog));
            return Task.CompletedTask;
        }

        private void Invoke(Action action)
        {
            m_dialog.Dispatcher.Invoke(action);
        }
    }
}
