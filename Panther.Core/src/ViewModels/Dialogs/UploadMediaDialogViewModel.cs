/*
 * Collects local image paths through the interaction service's multi-file picker and sends them to
 * the connected device's images directory through the FTP client service. FilePaths drives
 * FileNames and whether Upload can run, so its setter raises all three. The auxiliary button
 * reopens the picker and throws OperationCanceledException to stay open. Upload shows progress,
 * turns any per-file failure into an IOException whose message lands in ErrorMessage, and rethrows
 * so the dialog stays open, while an upload with no failures returns normally.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.Dialogs
{
    /// <summary>
    /// Picks image files and sends them to the device's image store; the dialog closes as Affirmative
    /// once every file has arrived, so the caller can list the images again.
    /// </summary>
    public class UploadMediaDialogViewModel : MessageDialogViewModel
    {
        /// <summary>
        /// Also the directory the manage dialog deletes from, so both dialogs work on the same
        /// store.
        /// </summary>
        public const string ImagesDirectory = "/media/images";

        private string[] _filePaths = Array.Empty<string>();
        private string _errorMessage;

        public override void Start()
        {
            base.Start();

            Title = "Upload images";
            ButtonOptions = MessageDialogOptions.AffirmativeAndNegativeAndSingleAuxiliary;
        }

        public string[] FilePaths
        {
            get => _filePaths;
            set
            {
                // Null becomes an empty array, so FileNames and CanExecuteAffirmative never see
                // null.
                _filePaths = value ?? Array.Empty<string>();
                RaisePropertyChanged(nameof(FilePaths));
                RaisePropertyChanged(nameof(FileNames));
                RaisePropertyChanged(nameof(CanExecuteAffirmative));
            }
        }

        /// <summary>
        /// Only the file part of each path is shown; for example C:\a\x.png and C:\b\y.jpg give
        /// "x.png, y.jpg".
        /// </summary>
        public string FileNames => string.Join(", ", FilePaths.Select(Path.GetFileName));

        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        public override string AffirmativeButtonText => "Upload";

        public override string NegativeButtonText => "Cancel";

        public override string FirstAuxiliaryButtonText => "Select images...";

        /// <summary>
        /// Needs at least one file and no upload running, so an empty pick or a second click cannot
        /// start another upload.
        /// </summary>
        public override bool CanExecuteAffirmative => FilePaths.Length > 0 && !IsInProgress;

        [WCCommand("SelectImages")]
        public void SelectImages()
        {
            // Passed by ref so the picker starts from the current selection; FilePaths is replaced
            // only when the picker returns true.
            var filenames = FilePaths;
            if (InteractionService.TrySelectMultipleFilesLoad(ref filenames, "", "Select images to upload.", "Images (*.png;*.jpg;*.jpeg;*.bmp)|*.png;*.jpg;*.jpeg;*.bmp"))
            {
                FilePaths = filenames;
            }
        }

        /// <summary>
        /// The auxiliary button selects files and keeps the dialog open.
        /// </summary>
        protected override Task OnFirstAuxiliaryAsync()
        {
            SelectImages();
            // The selection is already stored by now; the throw only stops the button from closing
            // the dialog.
            throw new OperationCanceledException();
        }

        /// <summary>
        /// A failed upload throws, which keeps the dialog open with the error shown.
        /// </summary>
        protected override async Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage("UploadMediaDialogViewModel_Upload", FileNames);
            ErrorMessage = null;
            ShowInProgress = true;
            IsInProgress = true;
            ProgressMessage = "Uploading images to your device";

            try
            {
                var host = DeviceManagerService.DeviceContext.Device.Connection.Name;
                var results = await Mvx.IoCProvider.Resolve<IFtpClientService>()
                    .SendFilesToDeviceAsync(host, FilePaths, ImagesDirectory, true, null, CancellationToken.None);

                // Results carry IsSuccess and Name; the names of the failures form the error text,
                // for example "Error: Failed to upload b.png".
                var failed = results.Where(r => !r.IsSuccess).Select(r => r.Name).ToList();
                if (failed.Any())
                {
                    throw new IOException($"Failed to upload {string.Join(", ", failed)}");
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = "Error: " + ex.Message;
                // Rethrowing, rather than returning, keeps the dialog open with the error shown.
                throw;
            }
            finally
            {
                // Runs before the exception leaves, so the Upload button is enabled again for a
                // retry.
                IsInProgress = false;
                ShowInProgress = false;
            }
        }
    }
}
