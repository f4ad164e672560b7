/*
 * Describes the MWP product variant. The constructor fixes its capacity limits and feature flags,
 * and sets its model builder and window quality provider. Two overrides let the rest of the
 * program filter the video output resolutions offered and check whether a model number and
 * operating mode fit this variant.
 */
using MvvmCross;
using Panther.Core.Model;
using Panther.Core.Model.WindowProviders;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;

namespace Panther.Core.Devices.Variants
{
    public class MWPProductVariant : BaseProductVariant
    {
        public MWPProductVariant()
        {
            RootName = LocalStrings.MWP_ConfigurationRoot;
            Name = LocalStrings.MWP1S4_Name;
            Model = LocalStrings.MWP1S4_ModelID;
            
            MaxInputs = 2; 
            MaxOutputs = 1; 
            NumberOfSlots = 4;
            MaxWindows = 8;
            MaxWindowsOnCanvas = 8;
            MaxCustomResolutions = 10;
            SupportsAudio = true;
            HasFrontPanel = true;
            SupportsStandby = true;
            SupportsFrontPanelLogo = true;
            SupportsAVIPPlayToEnd = false;
            CloneOutputDefault = CloneOutput.On;
            ModelBuilder = new MWPModelBuilder();
            WindowQualityProvider = ObjectCreator.Create<WindowQualityProvider>(null);
        }

        public override bool VideoOutputResolutionsSupportedFilter(Resolution r)
            => !r.IsCustom && (r.VActive == 720 && r.ScanType != ScanType.i || r.VActive == 1080 || r.VActive == 2160);

        public override bool IsCompatibileWith(string modelNumber, string operatingMode)
        {
            // If no vendor service or vendor resolves, the comparison with true fails and the
            // model counts as unsupported.
            var vendor = Mvx.IoCProvider.Resolve<IVendorService>()?.Vendor;
            var modelIsSupported = vendor?.ValidateSupportedModelNumber(modelNumber) == true;
            
            var currentOperatingMode = Configuration.SystemSettings.OperatingMode.ToString();
            // A null or empty operating mode accepts any current mode. Otherwise the match against
            // the enum's ToString is exact and case-sensitive.
            var operatingModeIsSupported = string.IsNullOrEmpty(operatingMode) || operatingMode.Equals(currentOperatingMode);

            return modelIsSupported && operatingModeIsSupported;
        }
    }
}
