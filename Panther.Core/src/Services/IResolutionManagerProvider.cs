using System;
using System.Threading.Tasks;

using Panther.Core.Model;
using Panther.Core.TimingFormulas;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.Services
{
    /// <summary>
    /// Supplies supported frequencies, pixel clocks and resolution limits, and opens the resolution
    /// editors.
    /// </summary>
    public interface IResolutionManagerProvider
    {
        void CleanUp();

        /// <summary>
        /// Find the nearest supported vertical frequncy.
        /// </summary>
        /// <param name="frequencies">Input frequenices to use.</param>
        /// <returns>Nearest supported vertical frequency.</returns>
        double FindNearestSupportedVerticalFrequency(double frequencies);

        /// <summary>
        /// Gets an array of supported vertical frequencies.
        /// </summary>
        double[] SupportedVerticalFrequencies { get; }

        /// <summary>
        /// Gets an array of supported 2K output pixel clocks.
        /// </summary>
        int[] Supported2KOutputPixelClocks { get; }

        /// <summary>
        /// Gets an array of supported 4K output pixel clocks.
        /// </summary>
        int[] Supported4KOutputPixelClocks { get; }

        /// <summary>
        /// Gets the maximum 2K output active vertical resolution.
        /// </summary>
        int Max2KOutputActiveVertical { get; }

        /// <summary>
        /// Gets the maximum 4K output active vertical resolution.
        /// </summary>
        int Max4KOutputActiveVertical { get; }

        /// <summary>
        /// Shows the advanced resolution editor.
        /// </summary>
        Task ShowAdvancedResolutionEditor();

        /// <summary>
        /// The callback lets the caller adjust the dialog view model before it is shown.
        /// </summary>
        Task ShowAddNewResolutionEditor(VideoOutputConnector connector, int width, int height, Action<AddNewResolutionDialogViewModel> updateAction);

        Task ShowAddNewResolutionEditor(VideoOutputConnector connector, int width, int height);

        /// <summary>
        /// When this is false, callers should not offer custom output resolutions.
        /// </summary>
        bool SupportsCustomOutputResolutions { get; }

        LEDTimingViewModel CreateLEDOutputTimingViewModel(Resolution resolution);

        /// <summary>
        /// The support4KOutput flag chooses between the 2K and 4K pixel clock and vertical
        /// resolution limits exposed above.
        /// </summary>
        LEDOutputTimingFormula CreateLEDOutputTimingFormula(int horizontalPixels,
            int verticalLines,
            double verticalFrequency,
            ScanType scanType,
            bool supportOutputRotation,
            string origin,
            bool support4KOutput);

        /// <summary>
        /// Predicates in filter form, usable directly in collection filtering.
        /// </summary>
        bool IsSupportedCEAResolutionFilter(Resolution r);

        bool IsSupportedDMTResolutionFilter(Resolution r);
    }
}
