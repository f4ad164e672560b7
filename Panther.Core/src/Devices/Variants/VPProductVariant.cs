/*
 * Holds the model-number descriptors and the concrete product variants. Each info type answers an
 * exact ordinal match against its model ID. UnknownProductVariant keeps almost every base default.
 * VPS10ProductVariant raises limits and canvas sizes, turns on most features, swaps in
 * VPModelBuilder and a VPS10 window quality provider, and grants a fixed set of role-based access
 * tokens.
 */
using System.Resources;
using Panther.Core.Model;
using Panther.Core.Model.Security;
using Panther.Core.Model.WindowProviders;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using MvvmCross;

namespace Panther.Core.Devices.Variants
{
    public abstract class BaseProductVariantInfo
    {
        public virtual string ModelNumber => string.Empty;

        /// <summary>
        /// Plain ordinal, case-sensitive comparison of the given number against this type's
        /// ModelNumber. A null argument returns false.
        /// </summary>
        public virtual bool ValidateModelNumber(string modelNumber)
        {
            return this.ModelNumber.Equals(modelNumber);
        }
    }

    public class VPS10ProductVariantInfo : BaseProductVariantInfo
    {
        public override string ModelNumber => LocalStrings.VPS10_ModelID;
    }

    public class VPS7ProductVariantInfo : BaseProductVariantInfo
    {
        public override string ModelNumber => LocalStrings.VPS7_ModelID;
    }

    /// <summary>
    /// Fallback variant from ProductVariantFactory. RootName stays null and MaxInputs, MaxOutputs
    /// and MaxWindows stay 0. SupportsAudio stays false, so every audio getter reports false, and
    /// the base ModelBuilder is kept.
    /// </summary>
    public class UnknownProductVariant : BaseProductVariant
    {
        public UnknownProductVariant()
        {
            this.Name = "Unknown";
            this.Model = "Unknown";
            this.NumberOfSlots = 0;
            this.WindowQualityProvider = ObjectCreator.Create<UnknownVariableWindowQualityProvider>();
        }
    }

    public class VPS10ProductVariant : BaseProductVariant
    {
        /// <summary>
        /// Everything not assigned here keeps the base default, for example MaxPreviewWindows 16,
        /// MaxCustomResolutions 20 and SupportsAVIPPlayToEnd true.
        /// </summary>
        public VPS10ProductVariant()
        {
            this.RootName = LocalStrings.VP_ConfigurationRoot;
            this.Name = LocalStrings.VPS10_Name;
            this.Model = LocalStrings.VPS10_ModelID;
            this.MaxInputs = 16;
            this.MaxOutputs = 12;
            this.NumberOfSlots = 12;
            this.MaxWindows = 256;
            // Raised from the base default of 14 to match MaxWindows.
            this.MaxWindowsOnCanvas = 256;
            this.MaxMaximumMemory = 256;
            this.MaxIPStreams = 40;
            this.MaxSystemBandwidthMpix = 8850;

            // Set through the protected setters. PixelEditorCanvasRect then becomes (-32000,
            // -32000, 64000, 64000).
            this.PixelEditorCanvasSize = 64000;
            this.PhyscialEditorCanvasSize = 640000;
            // These sub-flags are set before SupportsAudio, which is fine because the getters
            // combine them only when read. SupportsAudioTab and SupportsAudioWindowOutputHintName
            // are left false.
            SupportsAudioFollowingWindowHint = true;
            SupportsAudioBar = true;
            SupportsAudio = true;
            SupportsAudioEnabled = true;
            SupportsKeying = true;
            SupportsEnableDisableKeying = true;
            SupportsOneSourcePerDeviceSourceLocking = true;
            SupportsHighSpeedInputModules = true;
            HasFrontPanel = true;
            HasFrontPanelBacklight = true;
            HasFrontPanelDisplay = true;
            SupportsFrontPanelBrightness = true;
            SupportsSystemHealthMonitoring = true;
            SupportsAVIPOperatingModeChange = true;
            SupportsAVIPEncryptedAesStreams = true;
            // Used by CreateWindow and CreateLabel on this variant. This is separate from
            // Configuration.ModelBuilder, which the serializers use.
            this.ModelBuilder = new VPModelBuilder();
            this.WindowQualityProvider = ObjectCreator.Create<VPS10WindowQualityProvider>();

            // Thirteen tokens follow. Each pairs a feature with an operation, either Enabled or
            // Visibilty, and the lowest UserRole that is granted it.
            this.AllowedAccessTokens.Add(new WallEditorAccessToken
            {
                SecurityAccessOperation = SecurityAccessOperation.Enabled,
                MinRequiredUserRole = UserRole.PowerUser
            });

            this.AllowedAccessTokens.Add(new DashboardAccessToken
            {
                SecurityAccessOperation = SecurityAccessOperation.Enabled,
                MinRequiredUserRole = UserRole.User
            });

            this.AllowedAccessTokens.Add(new SettingsAccessToken
            {
                SecurityAccessOperation = SecurityAccessOperation.Enabled,
                MinRequiredUserRole = UserRole.Administrator
            });

            this.AllowedAccessTokens.Add(new SendConfigAccessToken
            {
                SecurityAccessOperation = SecurityAccessOperation.Visibilty,
                MinRequiredUserRole = UserRole.PowerUser
            });

            this.AllowedAccessTokens.Add(new ConsoleAccessToken
            {
                SecurityAccessOperation = SecurityAccessOperation.Visibilty,
                MinRequiredUserRole = UserRole.Administrator
            });

            this.AllowedAccessTokens.Add(new LoadOfflineConfigAccessToken
            {
                SecurityAccessOperation = SecurityAccessOperation.Enabled,
                MinRequiredUserRole = UserRole.PowerUser
            });

            this.AllowedAccessTokens.Add(new CreateOfflineConfigAccessToken
            {
                SecurityAccessOperation = SecurityAccessOperation.Enabled,
                MinRequiredUserRole = UserRole.PowerUser
            });

            this.AllowedAccessTokens.Add(new RecentConfigAccessToken
            {
                SecurityAccessOperation = SecurityAccessOperation.Visibilty,
                MinRequiredUserRole = UserRole.PowerUser
            });

            this.AllowedAccessTokens.Add(new ConnectAccessToken
            {
                SecurityAccessOperation = SecurityAccessOperation.Visibilty,
                MinRequiredUserRole = UserRole.PowerUser
            });
            this.AllowedAccessTokens.Add(new ManageResolutionsAccessToken
            {
                SecurityAccessOperation = SecurityAccessOperation.Visibilty,
                MinRequiredUserRole = UserRole.Administrator
            });
            this.AllowedAccessTokens.Add(new ManageEquipmentAccessToken
            {
                SecurityAccessOperation = SecurityAccessOperation.Visibilty,
                MinRequiredUserRole = UserRole.Administrator
            });
            this.AllowedAccessTokens.Add(new ManagePackagedOutputAccessToken
            {
                SecurityAccessOperation = SecurityAccessOperation.Visibilty,
                MinRequiredUserRole = UserRole.Administrator
            });
            this.AllowedAccessTokens.Add(new ManageInputMapsAccessToken
            {
                SecurityAccessOperation = SecurityAccessOperation.Visibilty,
                MinRequiredUserRole = UserRole.Administrator
            });
        }
    }
}
