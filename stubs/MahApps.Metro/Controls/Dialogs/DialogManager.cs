// Stand-in for the MahApps.Metro package: shows and hides the metro dialogs over a MetroWindow, and
// the message and progress dialogs, which complete with the button clicked.
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls.Dialogs
{
    public static class DialogManager
    {
        /// <summary>
        /// Puts the dialog over the window's content, so that its Loaded fires.
        /// </summary>
        public static Task ShowMetroDialogAsync(this MetroWindow window, BaseMetroDialog dialog, MetroDialogSettings settings = null)
        {
            window.AddDialog(dialog);
            return Task.CompletedTask;
        }

        public static Task HideMetroDialogAsync(this MetroWindow window, BaseMetroDialog dialog, MetroDialogSettings settings = null)
        {
            window.RemoveDialog(dialog);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Shows the title, the message and the affirmative button, with the negative one for
        /// AffirmativeAndNegative; completes, and closes, when one is clicked.
        /// </summary>
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message, MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null)
        {
            TaskCompletionSource<MessageDialogResult> result = new TaskCompletionSource<MessageDialogResult>();
            SimpleDialog dialog = new SimpleDialog(window, settings, title, message);

            dialog.AffirmativeButton.Visibility = Visibility.Visible;
            dialog.AffirmativeButton.Click += (sender, e) =>
            {
                window.RemoveDialog(dialog);
                result.SetResult(MessageDialogResult.Affirmative);
            };
            dialog.NegativeButton.Visibility = (style == MessageDialogStyle.AffirmativeAndNegative) ? Visibility.Visible : Visibility.Collapsed;
            dialog.NegativeButton.Click += (sender, e) =>
            {
                window.RemoveDialog(dialog);
                result.SetResult(MessageDialogResult.Negative);
            };

            window.AddDialog(dialog);
            return result.Task;
        }

        /// <summary>
        /// Shows the title, the message and a progress bar from 0 to 1, which the returned
        /// controller drives.
        /// </summary>
        public static Task<ProgressDialogController> ShowProgressAsync(this MetroWindow window, string title, string message, bool isCancelable = false, MetroDialogSettings settings = null)
        {
            SimpleDialog dialog = new SimpleDialog(window, settings, title, message);
            ProgressDialogController controller = new ProgressDialogController(window, dialog);

            dialog.ProgressBar.Visibility = Visibility.Visible;
            controller.SetCancelable(isCancelable);

            window.AddDialog(dialog);
            return Task.FromResult(controller);
        }
    }

    /// <summary>
    /// The message and progress dialogs: a title, a message, a progress bar and two buttons, each
    /// shown as the dialog needs.
    /// </summary>
    internal class SimpleDialog : BaseMetroDialog
    {
        public SimpleDialog(MetroWindow owningWindow, MetroDialogSettings settings, string title, string message)
            : base(owningWindow, settings)
        {
            MessageTextBlock = new TextBlock() { Text = message, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 10) };
            ProgressBar = new MetroProgressBar() { Minimum = 0, Maximum = 1, Height = 6, Margin = new Thickness(0, 0, 0, 10), Visibility = Visibility.Collapsed };
            AffirmativeButton = new Button() { Content = DialogSettings.AffirmativeButtonText, MinWidth = 80, Margin = new Thickness(5), Visibility = Visibility.Collapsed };
            NegativeButton = new Button() { Content = DialogSettings.NegativeButtonText, MinWidth = 80, Margin = new Thickness(5), Visibility = Visibility.Collapsed };

            Content = new StackPanel()
            {
                Children =
                {
                    new TextBlock() { Text = title, FontSize = 20, Margin = new Thickness(0, 0, 0, 10) },
                    MessageTextBlock,
                    ProgressBar,
                    new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Children = { AffirmativeButton, NegativeButton } }
                }
            };
        }

        public TextBlock MessageTextBlock { get; private set; }

        public MetroProgressBar ProgressBar { get; private set; }

        public Button AffirmativeButton { get; private set; }

        public Button NegativeButton { get; private set; }
    }
}
