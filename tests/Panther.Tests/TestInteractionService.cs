using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Tests
{
    /// <summary>
    /// The platform's dialogs answered as a user would: a file dialog returns the file set here
    /// (none set: the user cancels), a message box is answered with <see cref="Answer"/> (or with
    /// its only button), and a dialog view model is shown, filled in by <see cref="OnDialog"/>
    /// and closed by pressing that button through its own command.
    /// </summary>
    public sealed class TestInteractionService : IInteractionService
    {
        /// <summary>
        /// The button the user presses.
        /// </summary>
        public MessageDialogButtons Answer { get; set; } = MessageDialogButtons.Affirmative;

        /// <summary>
        /// What the user types into a dialog before pressing the button.
        /// </summary>
        public Action<MessageDialogViewModel> OnDialog { get; set; }

        /// <summary>
        /// What the user does in a dialog that takes a while, such as pressing its own Login button; a dialog
        /// this closes is not pressed again.
        /// </summary>
        public Func<MessageDialogViewModel, Task> OnDialogAsync { get; set; }

        public string LoadFileName { get; set; }

        public string[] LoadFileNames { get; set; }

        public string SaveFileName { get; set; }

        public string DirectoryName { get; set; }

        public List<string> DialogTitles { get; } = new List<string>();

        public string LastDialogTitle => DialogTitles.LastOrDefault();

        public bool TrySelectSingleFileLoad(ref string filename, string initialDirectory, string title, string filter = "") => Select(ref filename, LoadFileName);

        public bool TrySelectMultipleFilesLoad(ref string[] filenames, string initialDirectory, string title, string filter = "") => Select(ref filenames, LoadFileNames);

        public bool TrySelectSingleFileSave(ref string filename, string initialDirectory, string title, string filter = "") => Select(ref filename, SaveFileName);

        public bool TrySelectDirectory(ref string directoryName, string title) => Select(ref directoryName, DirectoryName);

        public bool ConfirmDialogBox(string title, string message)
        {
            DialogTitles.Add(title);
            return Answer == MessageDialogButtons.Affirmative;
        }

        public async Task<MessageDialogButtons> ShowContentDialogAsync(MessageDialogViewModel viewmodel)
        {
            DialogTitles.Add(viewmodel.Title);
            viewmodel.NavigatingTo();
            try
            {
                OnDialog?.Invoke(viewmodel);
                var result = viewmodel.WaitForCompletionAsync();
                if (OnDialogAsync != null)
                {
                    await OnDialogAsync(viewmodel);
                }

                if (!result.IsCompleted)
                {
                    await PressAsync(viewmodel, Answer);
                }

                if (!result.IsCompleted)
                {
                    // The dialog did not take the answer (it stays open): the user cancels it.
                    await viewmodel.NegativeAsync();
                }

                return await result;
            }
            finally
            {
                viewmodel.NavigatingFrom();
            }
        }

        public Task<MessageDialogButtons> ShowContentDialogAsync(string title, string message, MessageDialogOptions buttonOptions, DialogSettings settings = null)
        {
            DialogTitles.Add(title);
            return Task.FromResult(buttonOptions switch
            {
                MessageDialogOptions.Affirmative => MessageDialogButtons.Affirmative,
                MessageDialogOptions.Negative => MessageDialogButtons.Negative,
                _ => Answer
            });
        }

        /// <summary>
        /// A progress dialog asks nothing: the user only waits.
        /// </summary>
        public void ShowProgressDialog(ProgressDialogViewModel progressvm)
        {
        }

        private static bool Select<T>(ref T selection, T chosen)
        {
            if (chosen == null)
            {
                return false;
            }

            selection = chosen;
            return true;
        }

        private static Task PressAsync(MessageDialogViewModel dialog, MessageDialogButtons button)
        {
            switch (button)
            {
                case MessageDialogButtons.Affirmative:
                    return dialog.AffirmativeAsync();
                case MessageDialogButtons.FirstAuxiliary:
                    return dialog.FirstAuxiliaryAsync();
                case MessageDialogButtons.SecondAuxiliary:
                    dialog.SecondAuxiliaryAsync();
                    return Task.CompletedTask;
                default:
                    return dialog.NegativeAsync();
            }
        }
    }
}
