/*
 * View model for a label that shows a cropped region of a live video input. Selecting a source
 * stores it on the label as the crop source and sizes the label to the source's active resolution.
 * The four crop setters write straight into the label and re-raise HasCropErrors, which is the
 * only error this label reports. CreateLabel sizes the device window to the full source. ApplyCrop
 * then shrinks the window to the crop rectangle and turns the crop into left, top, right and
 * bottom margins.
 */
using MvvmCross;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs;

using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.ViewModels
{
    public class LiveSourceLabelViewModel : LabelViewModel
    {
        protected override void OnCreate()
        {
            base.OnCreate();
        }
        public override string IconString => "\uF7EE";
        public override string ToolTip => "Live Source Label";
        public override LabelType LabelType => LabelType.LiveSource;
        public override double MaxContentWidth => 1024;
        public override double MaxContentHeight => 2160;
        protected override string DefaultLabelName => "LiveSourceLabel";

        /// <summary>
        /// A fresh list is built from the configured window-source inputs on every read.
        /// </summary>
        public List<WindowSourceVideoInputConnector> AvailableSources => ConfigurationService.Configuration.WindowSourceVideoInputs.ToList();

        private WindowSourceVideoInputConnector _selectedLiveSource;

        public override void CreateLabel(Window window, int canvasPointX, int canvasPointY)
        {
            base.CreateLabel(window, canvasPointX, canvasPointY);
            window.CanvasWidth = SourceWidth;
            window.CanvasHeight = SourceHeight;
            window.BdrRGB = Label.BorderColor;
            window.BdrPixWidth = Label.BorderThickness;
            Label.LabelType = this.LabelType;
        }

        public override void ApplyCrop(Window window)
        {
            base.ApplyCrop(window);

            // The right and bottom margins are what the crop leaves on the far sides, e.g. a
            // window spanning 0 to 1920 with CropX 100 and CropWidth 800 gets a right crop of
            // 1020.
            var right = window.CanvasRight - window.CanvasLeft - Label.CropWidth - Label.CropX;
            var bottom = window.CanvasBottom - window.CanvasTop - Label.CropHeight - Label.CropY;

            window.CanvasWidth = Label.CropWidth;
            window.CanvasHeight = Label.CropHeight;

            window.ActualSourceCropRight = right;
            window.ActualSourceCropBottom = bottom;
            window.ActualSourceCropLeft = Label.CropX;
            window.ActualSourceCropTop = Label.CropY;

            window.CaptureAspectRatio();
        }

        public WindowSourceVideoInputConnector SelectedLiveSource
        {
            // The getter reads the label's crop source rather than the backing field, so the
            // selection follows the label model.
            get => Label.CropSource as WindowSourceVideoInputConnector;
            set
            {
                // Width and Height are reset to the source size only on a real change, but the
                // crop check and the dependent notifications run on every set.
                if (SetProperty(ref _selectedLiveSource, value))
                {
                    Label.CropSource = value;
                    Width = SourceWidth;
                    Height = SourceHeight;
                }
                ApplySourceCropRules();
                RaisePropertyChanged(nameof(CanEditCropValues));
                RaisePropertyChanged(nameof(SourceWidth));
                RaisePropertyChanged(nameof(SourceHeight));
            }
        }
        /// <summary>
        /// A source with no set resolution gives 0, which turns any positive crop width or height
        /// into a crop error.
        /// </summary>
        public int SourceWidth => SelectedLiveSource.SetResolution?.HActive ?? 0;
        public int SourceHeight => SelectedLiveSource.SetResolution?.VActive ?? 0;
        public bool CanEditCropValues => SelectedLiveSource != InputConnector.NoInputConnector;

        public int Source_CropX { get => Label.CropX; set { Label.CropX = value; ApplySourceCropRules(); RaisePropertyChanged(nameof(Source_CropX)); } }
        public int Source_CropY { get => Label.CropY; set { Label.CropY = value; ApplySourceCropRules(); RaisePropertyChanged(nameof(Source_CropY)); } }
        public int Source_CropWidth { get => Label.CropWidth; set { Label.CropWidth = value; ApplySourceCropRules(); RaisePropertyChanged(nameof(Source_CropWidth)); } }
        public int Source_CropHeight { get => Label.CropHeight; set { Label.CropHeight = value; ApplySourceCropRules(); RaisePropertyChanged(nameof(Source_CropHeight)); } }
        private int SourceCropRight => (Source_CropX + Source_CropWidth);
        private int SourceCropBottom => (Source_CropY + Source_CropHeight);
        private void ApplySourceCropRules()
        {
            RaisePropertyChanged(nameof(HasCropErrors));
        }
        /// <summary>
        /// The crop must lie inside the source and must not be empty. For example, on a 1920x1080
        /// source, CropX 1000 with width 1000 ends at 2000 and fails, while width 920 ends exactly
        /// at 1920 and passes.
        /// </summary>
        public bool HasCropErrors => Source_CropX < 0
                                || SourceCropRight > SourceWidth
                                || Source_CropY < 0
                                || SourceCropBottom > SourceHeight
                                || Source_CropWidth <= 0
                                || Source_CropHeight <= 0;


        /// <summary>
        /// Base errors are ignored here, so the crop rule alone decides validity.
        /// </summary>
        public override bool HasErrors => HasCropErrors;

        public override string ToString()
        {
            return "Live Source Label";
        }
    }
}
