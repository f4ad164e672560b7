/*
 * Holds the active vendor profile: VendorService exposes one VendorBase, whose settable flags
 * switch optional features, and whose SupportedProductVariants list decides which model numbers
 * are accepted.
 */
using Panther.Core.Devices.Variants;
using Panther.Core.MVVM;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.Services;

public class VendorService : ObservableObject, IVendorService
{
    public VendorBase Vendor { get; set; }
}

public abstract class VendorBase
{
    public bool ShowEztvServerSettings { get; set; }
    public bool AllowEztvChannelDiscovery { get; set; }
    public bool ShowHelp { get; set; } = true;
    public bool AllowUnsecureConnections { get; set; } = true;
    public bool ShowAvipLabels { get; set; } = true;
    public bool AllowEncoder100Discovery { get; set; } = true;
    public bool AllowAesEncryptedIPStreams { get; set; } = true;
    public List<BaseProductVariantInfo> SupportedProductVariants { get; protected set; } = [];
    public MediaProviderListBoxLayout IPStreamListDefaultLayout { get; set; }
    /// <summary>
    /// True when any listed variant accepts the number; while the list is empty, as it starts,
    /// every number is rejected.
    /// </summary>
    public bool ValidateSupportedModelNumber(string modelNumber) => SupportedProductVariants.Any(s => s.ValidateModelNumber(modelNumber));
}
