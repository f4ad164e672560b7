/*
 * Holds a pending system colour range for a canvas settings dialog and commits it to the device.
 * Create copies the range from CanvasOptions into a local value, which UseHdr switches between
 * HLG_YCCL_2020 and SDR_RGBL_709. Update compares that value with CanvasOptions.ColourRange and,
 * only when they differ, writes it through under a progress dialog, putting the old range back if
 * the device reports failure.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Panther.Core.Devices.Scoping;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.Dialogs;

public class CanvasOptionsViewModel : BaseViewModel
{
    private ColourScale _colourRange;
    
    public DeviceCanvasesSettingsDialogViewModel Parent { get; set; }

    public CanvasOptionsViewModel() {}

    public CanvasOptions CanvasOptions { get; set; }
    
    public void Create(CanvasOptions canvasOptions, DeviceCanvasesSettingsDialogViewModel parent)
    {
        Parent = parent;
        CanvasOptions = canvasOptions;

        // Create must run before the other members are read, because SupportedColourRanges,
        // HasUnsupportedHdrLegacyModules and Update all dereference CanvasOptions.
        ColourRange = canvasOptions.ColourRange;
    }

    public virtual ColourScale[] SupportedColourRanges
    {
        get => CanvasOptions.Configuration.SystemSettings.SupportedColourRanges;
    }

    public ColourScale ColourRange
    {
        get => _colourRange;
        // The setter raises no change notification, so the UseHdr setter raises notifications for
        // itself and for the warning after it assigns the value.
        set
        {
            _colourRange = value;
        }
    }

    public bool UseHdr
    {
        get => ColourRange == ColourScale.HLG_YCCL_2020;
        set
        {
            ColourRange = value ? ColourScale.HLG_YCCL_2020 : ColourScale.SDR_RGBL_709;
            RaisePropertyChanged(nameof(UseHdr));
            RaisePropertyChanged(nameof(HasUnsupportedHdrLegacyModules));
        }
    }

    public bool HasUnsupportedHdrLegacyModules
    {
        // This is true only when HDR is chosen and at least one video input lacks HDR support.
        // With SDR selected, the inputs aren't checked.
        get => ColourRange == ColourScale.HLG_YCCL_2020 && CanvasOptions.Configuration.AllVideoInputs.Any(v => !v.SupportsHdr);
    }

    public async Task Update()
    {
        if (CanvasOptions.ColourRange != ColourRange)
        {
            using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
            {
                progress.Title = "Change system color range";
                progress.Message = "Please wait while we change\nthe system color range.\n\nThis can take several minutes";
                progress.Status = "Updating...";
                Mvx.IoCProvider.Resolve<IInteractionService>().ShowProgressDialog(progress);
                using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
                {
                    var previousValue = CanvasOptions.ColourRange;
                    // The state update is passed no value, so the new range goes onto
                    // CanvasOptions before the call and is put back if the call returns false. The
                    // local ColourRange keeps the user's choice either way.
                    CanvasOptions.ColourRange = ColourRange;
                    
                    var response = await DeviceManagerService.DeviceContext.State.UpdateSystemColourRangeAsync();
                    if (!response)
                    {
                        CanvasOptions.ColourRange = previousValue;
                    }
                }
            }
        }
    }
}
