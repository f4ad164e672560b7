/*
 * Applies LED timing by building a VWP2LED output formula from the entered values and updating
 * Resolution with its modeline.
 */
using Panther.Core.Model;
using Panther.Core.Resources;
using Panther.Core.TimingFormulas;

namespace Panther.Core.ViewModels;

public class VWP2LEDTimingViewModel : LEDTimingViewModel
{
    #region Constructors
    public VWP2LEDTimingViewModel(Resolution r) 
        : base(r, LocalStrings.VP_ConfigurationRoot)
    {
        EditableProperties = EditableProperty.Name;
    }
    #endregion

    #region Methods
    protected override void OnApplyTiming()
    {
        // The rotation choice becomes a bool, and the last argument is !Target2KOutput, so a
        // cleared 2K flag asks the formula for 4K output.
        var timing = new VWP2LEDOutputTimingFormula(HorizontalPixels, VerticalLines, VerticalFrequency, ScanType, 
            SupportOutputRotation == SupportOutputRotationOptions.Yes,
            LocalStrings.Vendor_ManufacturerName, !Target2KOutput);

        var modeline = timing.ToModeline();

        Resolution.Update(modeline);
    }
    #endregion
}
