/*
 * Creates a custom resolution with every timing property editable; applying only stamps the
 * resolution's origin with the vendor name string.
 */
using Panther.Core.Model;
using Panther.Core.Resources;

namespace Panther.Core.ViewModels;

public class ManualTimingViewModel : TimingViewModel
{
    #region Constructors
    public ManualTimingViewModel(Resolution r)
        : base(r, "Manually create a custom resolution")
    {
        EditableProperties = EditableProperty.All;
    }
    #endregion

    #region Methods
    protected override void OnApplyTiming()
    {
        Resolution.Origin = LocalStrings.Vendor_ManufacturerName;
    }
    #endregion
}
