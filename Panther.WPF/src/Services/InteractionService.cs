/*
 * Implements the WPF side of the interaction service: file and folder pickers on the
 * Microsoft.Win32 dialogs, an Xceed yes/no box, and content dialogs hosted in the main view. A
 * picker writes the chosen path into its ref argument and returns true only when the dialog
 * reports true, so cancelling leaves the argument as it was. Both content-dialog overloads run on
 * the UI dispatcher. They show the dialog without waiting on it, wait on the view model's
 * completion task, and then hide the dialog and call NavigatingFrom in a finally block. The
 * pickers are virtual so a subclass can replace them.
 */
using Microsoft.Win32;
using MvvmCross;
using MvvmCross.Views;
using Panther.Core.Extensions;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using Panther.WPF.Views;
using Panther.WPF.Views.Dialogs;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Xceed.Wpf.Toolkit;

namespace Panther.WPF.Services
{
    public class InteractionService : IInteractionService
    {
        public virtual bool TrySelectSingleFileLoad(ref string filename, string initialDirectory, string title, string filter = "")
        {
            // With an empty initial directory, the folder of the current filename is used. For
            // example, filename C:\data\run.txt with initialDirectory "" opens in C:\data with
            // run.txt preselected.
            var openFileDialog = new OpenFileDialog
            {
                Title = title,
                Multiselect = false,
                CheckFileExists = true,
                InitialDirectory = (initialDirectory == "" && filename != "") ? Path.GetDirectoryName(filename) : initialDirectory,
                Filter = filter,
                FileName = Path.GetFileName(filename)
            };

            // ShowDialog returns a nullable bool, so comparing with true treats both false and
            // null as a cancel.
            if (openFileDialog.ShowDialog() == true)
            {
                filename = openFileDialog.FileName;
                return true;
            }

            return false;
        }

        public virtual bool TrySelectMultipleFilesLoad(ref string[] filenames, string initialDirectory, string title, string filter = "")
        {
            var openFileDialog = new OpenFileDialog
            {
                Title = title,
                Multiselect = true,
                CheckFileExists = true,
                InitialDirectory = initialDirectory,
                Filter = filter,
            };

            if (openFileDialog.ShowDialog() == true)
            {
                // FileNames holds every selected path, and it replaces the caller's array only on
                // confirmation.
                filenames = openFileDialog.FileNames;
                return true;
            }

            return false;
        }

        public virtual bool TrySelectSingleFileSave(ref string filename, string initialDirectory, string title, string filter = "")
        {
            var saveFileDialog = new SaveFileDialog
            {
                Title = title,
                InitialDirectory = (initialDirectory == "" && filename != "") ? Path.GetDirectoryName(filename) : initialDirectory,
                Filter = filter,
                FileName = Path.GetFileName(filename)                
            };

            if (saveFileDialog.ShowDialog() == true)
            {
                filename = saveFileDialog.FileName;
                return true;
            }

            return false;
        }

        public virtual bool TrySelectDirectory(ref string directoryName, string title)
        {
            var openFolderDialog = new OpenFolderDialog
            {
                Title = title,
                Multiselect = false,
            };

            if (openFolderDialog.ShowDialog() == true)
            {
                directoryName = openFolderDialog.FolderName;
                return true;
            }

            return false;
        }

        public bool ConfirmDialogBox(string title, string message)
        {
            // Only a Yes answer counts as confirmation; any other way of closing the box returns
            // false.
            var results = Xceed.Wpf.Toolkit.MessageBox.Show(message, title, MessageBoxButton.YesNo, MessageBoxImage.Question);

            return results == MessageBoxResult.Yes;
        }

        public async Task<MessageDialogButtons> ShowContentDialogAsync(MessageDialogViewModel viewModel)
        {
            Task<MessageDialogButtons> resultTask = null;

            // Invoke runs the async lambda on the UI thread and returns its Task. Awaiting that
            // Task means the method continues only after the dialog has been hidden.
            await Application.Current.Dispatcher.Invoke(async () =>
            {
                var mv = (Application.Current.MainWindow as MainWindow).Content as MainView;
                var dv = new ContentDialogView(mv, viewModel);
                // Looks up the view type registered for this view model's type in the MvvmCross
                // views container; the object created from that type becomes the dialog body.
                var vmt = Mvx.IoCProvider.Resolve<IMvxViewsContainer>().GetViewType(viewModel.GetType()); 

                var body = ObjectCreator.Create(vmt, null);                    

                dv.DialogBody = body;

                try
                {
                    viewModel.NavigatingTo();
                    // The show task is not awaited, so the dialog stays open until the view
                    // model's completion task finishes.
                    _ = dv.ShowDialogAsync();

                    resultTask = viewModel.WaitForCompletionAsync();
                    await resultTask;
                }
                finally
                {
                    // Runs even when waiting throws, so the dialog is still hidden, and
                    // ConfigureAwait(true) keeps NavigatingFrom on the UI thread.
                    await dv.HideDialogAsync().ConfigureAwait(true);
                    viewModel.NavigatingFrom();
                }
            });

            // resultTask has already completed inside the lambda, so this returns its button;
            // Negative is returned only if resultTask was never assigned.
            return await (resultTask ?? Task.FromResult(MessageDialogButtons.Negative));
        }

        public async Task<MessageDialogButtons> ShowContentDialogAsync(string title, string message, MessageDialogOptions buttonOptions, DialogSettings settings = null)
        {
            Task<MessageDialogButtons> resultTask = null;

            await Application.Current.Dispatcher.Invoke(async () =>
            {
                if (settings == null)
                {
                    settings = new DialogSettings();
                }

                var viewModel = ObjectCreator.Create<MessageDialogViewModel>(null);
                viewModel.Settings = settings;
                viewModel.Message = message;
                viewModel.Title = title;
                viewModel.ButtonOptions = buttonOptions;

                var mv = (Application.Current.MainWindow as MainWindow).Content as MainView;
                var dv = new ContentDialogView(mv, viewModel);

                // Unlike the view-model overload, the body here is the plain message string rather
                // than a resolved view.
                dv.DialogBody = message;

                try
                {
                    viewModel.NavigatingTo();
                    _ = dv.ShowDialogAsync();

                    resultTask = viewModel.WaitForCompletionAsync();
                    await resultTask;
                }
                finally
                {
                    await dv.HideDialogAsync().ConfigureAwait(true);
                    viewModel.NavigatingFrom();
                }
            });

            return await (resultTask ?? Task.FromResult(MessageDialogButtons.Negative));
        }       

        public void ShowProgressDialog(ProgressDialogViewModel viewmodel)
        {
            // Starts the dialog without waiting for it, so this returns while the progress dialog
            // is still open.
            ShowContentDialogAsync(viewmodel).Forget();
        }
    }
}
