/*
 * Deletes chosen still images from the connected device and reports per-file failures without
 * leaving the dialog. The Images list comes from the configuration's still-image resources, and
 * each item's IsSelected flag marks what to delete. The affirmative handler sends those paths to
 * the FTP client service against the shared images directory, then asks the device's resources
 * controller to list its images again. It always ends by throwing OperationCanceledException, so
 * several deletes can happen in one sitting, and _hasDeleted carries over to the Close button,
 * which then completes the dialog as Affirmative.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using Panther.Core.Devices.Controllers;
using Panther.Core.Labels.Model;
using Panther.Core.Model;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.Dialogs
{
    /// <summary>
    /// Lists the images on the device and deletes the selected ones; the dialog closes as Affirmative
    /// when images were deleted, so the caller can refresh its list.
    /// </summary>
    public class ManageMediaDialogViewModel : MessageDialogViewModel
    {
        private string _errorMessage;
        /// <summary>
        /// Set once a delete call has returned, even if some files failed; only the Close handler
        /// reads it.
        /// </summary>
        private bool _hasDeleted;

        public override void Start()
        {
            base.Start();

            Title = "Manage images";
            ButtonOptions = MessageDialogOptions.DestructiveAffirmativeAndNegativeAndSingleAuxiliary;
        }

        public ObservableNotifiableCollection<StillImage> Images => ConfigurationService.Configuration.Resources.StillImages;

        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        public override string AffirmativeButtonText => "Delete selected";

        public override string FirstAuxiliaryButtonText => "Close";

        public override string NegativeButtonText => "Cancel";

        /// <summary>
        /// Disabled while a delete runs, so a second click cannot start an overlapping delete.
        /// </summary>
        public override bool CanExecuteAffirmative => !IsInProgress;

        /// <summary>
        /// Deletes the selected images and keeps the dialog open until it is closed.
        /// </summary>
        protected override async Task OnAffirmativeAsync()
        {
            var selected = Images.Where(i => i.IsSelected).Select(i => i.ImagePath).ToArray();
            UsageReporting.ReportUsage("ManageMediaDialogViewModel_Delete", string.Join(", ", selected));
            // An empty selection is still reported above, then leaves before any progress state is
            // touched.
            if (selected.Length == 0)
            {
                throw new OperationCanceledException();
            }

            ErrorMessage = null;
            ShowInProgress = true;
            IsInProgress = true;
            ProgressMessage = "Deleting images from your device";

            try
            {
                var host = DeviceManagerService.DeviceContext.Device.Connection.Name;
                var results = await Mvx.IoCProvider.Resolve<IFtpClientService>()
                    .DeleteFilesFromDeviceAsync(host, selected, UploadMediaDialogViewModel.ImagesDirectory, CancellationToken.None);
                // Set before the refresh, so a failing ListImages still lets Close report
                // Affirmative.
                _hasDeleted = true;

                await DeviceManagerService.DeviceContext.Device.Controllers.Get<IResourcesController>().ListImages();

                // Each result pairs a success flag with a name; for example (true, a.png) and
                // (false, b.png) give "Error: failed to delete b.png".
                var failed = results.Where(r => !r.Item1).Select(r => r.Item2).ToList();
                if (failed.Any())
                {
                    ErrorMessage = $"Error: failed to delete {string.Join(", ", failed)}";
                }
            }
            catch (Exception ex)
            {
                // Also catches errors from the refresh, so _hasDeleted may already be true when
                // this message shows.
                ErrorMessage = "Error: " + ex.Message;
            }
            finally
            {
                IsInProgress = false;
                ShowInProgress = false;
            }

            // Reached on success and on error alike, because the caught exception is not rethrown.
            throw new OperationCanceledException();
        }

        /// <summary>
        /// Closing reports Affirmative when images were deleted.
        /// </summary>
        protected override Task OnFirstAuxiliaryAsync()
        {
            if (_hasDeleted)
            {
                Completed(MessageDialogButtons.Affirmative);
            }

            return base.OnFirstAuxiliaryAsync();
        }
    }
}
