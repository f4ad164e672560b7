/*
 * View model for an image label whose picture is chosen from the configuration's still-image list.
 * Choosing an image checks its size against the 3840x2160 content limit, copies its path to the
 * label and sizes the label to the image. Each width or height change re-raises the 4K-label error
 * flag. The upload and manage commands open dialogs and, when the user confirms, refresh the list
 * binding. CreateLabel then copies the rounded-up size and the border onto the device window.
 */
using MvvmCross;
using Panther.Core.Devices.Controllers;
using Panther.Core.Labels.Model;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Linq;
using System.Threading.Tasks;


namespace Panther.Core.ViewModels
{
    public class ImageLabelViewModel : LabelViewModel
    {
        protected override void OnCreate()
        {
            base.OnCreate();
            try
            {
                // Restores the selection from the label's stored path. A path that is no longer in
                // the list leaves the selection null, and any exception is swallowed so creation
                // still completes.
                var imagePath = ImageSourcePaths.FirstOrDefault(i => i.ImagePath == Label.ImagePath);
                if (imagePath != null)
                {
                    SelectedImageSourcePath = imagePath;
                }
            }
            catch { }
        }

        [WCCommand("UploadImages")]
        public async Task UploadImages()
        {
            try
            {
                var uploadDialog = ObjectCreator.CreateAndStart<UploadMediaDialogViewModel>();

                if ((await InteractionService.ShowContentDialogAsync(uploadDialog)) == MessageDialogButtons.Affirmative)
                {
                    // After a confirmed upload the device's image list is read again before the
                    // notification, so the binding sees the new images.
                    await DeviceManagerService.DeviceContext.Device.Controllers.Get<IResourcesController>().ListImages();
                    RaisePropertyChanged("ImageSourcePaths");
                }
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" UploadImages: {ex.Message}");
            }
        }

        [WCCommand("ManageImageList")]
        public async Task ManageImageList()
        {
            try
            {
                ManageMediaDialogViewModel manageDialog = ObjectCreator.CreateAndStart<ManageMediaDialogViewModel>();

                if ((await InteractionService.ShowContentDialogAsync(manageDialog)) == MessageDialogButtons.Affirmative)
                {
                    RaisePropertyChanged("ImageSourcePaths");
                }
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" {this}.AddEdid: {ex.Message}");
            }
        }

        public override double Width
        {
            get => base.Width;
            set
            {
                base.Width = value;
                RaisePropertyChanged(() => Has4KLabelError);
            }
        }

        public override double Height
        {
            get => base.Height;
            set
            {
                base.Height = value;
                RaisePropertyChanged(() => Has4KLabelError);
            }
        }
        public override string IconString => "\uE91B";
        public override string ToolTip => "Image Label";
        public override LabelType LabelType => LabelType.Image;

        public override double MaxContentWidth => 3840;

        public override double MaxContentHeight => 2160;
        protected override string DefaultLabelName => "ImageLabel";

        public override string LabelText
        {
            get => IconString;
            set => base.LabelText = value;
        }


        /// <summary>
        /// Anything wider or taller than 1024 counts as a 4K label, e.g. 1280x720 does while
        /// 1024x1024 does not.
        /// </summary>
        public override bool Is4KLabel => Width > 1024 || Height > 1024;

        public override bool HasErrors => Has4KLabelError || base.HasErrors;

        /// <summary>
        /// This error is reported only outside edit mode, and only when the label manager has no 4K
        /// label left to give.
        /// </summary>
        public bool Has4KLabelError => !IsEditing && Is4KLabel && !LabelManagerProvider.HasAvailable4KLabels;

        public ObservableNotifiableCollection<StillImage> ImageSourcePaths => ConfigurationService.Configuration.Resources.StillImages;

        private StillImage _selectedImageSourcePath;
        public StillImage SelectedImageSourcePath
        {
            get => _selectedImageSourcePath;
            set
            {
                // The size check runs before the assignment, so an oversized image is still
                // selected and applied but leaves an error on this property. Choosing null clears
                // the error.
                if (value != null && (value.ImageWidth > MaxContentWidth || value.ImageHeight > MaxContentHeight))
                {
                    AddError($"Image too large. Maximum size is 3840x2160", nameof(SelectedImageSourcePath));
                }
                else
                {
                    RemoveError(nameof(SelectedImageSourcePath));
                }
                // The label's path and size are rewritten only when the selection really changes
                // to a non-null image. Setting Width and Height here also refreshes
                // Has4KLabelError.
                if (SetProperty(ref _selectedImageSourcePath, value) && value != null)
                {
                    Label.ImagePath = value.ImagePath;
                    Width = value.ImageWidth;
                    Height = value.ImageHeight;
                }
            }
        }

        public override void CreateLabel(Window window, int canvasPointX, int canvasPointY)
        {
            base.CreateLabel(window, canvasPointX, canvasPointY);
            // The window canvas takes the label size rounded up, e.g. 1920.2 becomes 1921.
            window.CanvasWidth = (int)Math.Ceiling(Label.Width);
            window.CanvasHeight = (int)Math.Ceiling(Label.Height);
            window.BdrRGB = Label.BorderColor;
            window.BdrPixWidth = Label.BorderThickness;
            Label.LabelType = this.LabelType;
        }

        public override string ToString()
        {
            return "Image Label";
        }
    }
}
