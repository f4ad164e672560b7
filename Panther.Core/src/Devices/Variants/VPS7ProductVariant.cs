/*
 * Describes the VPS7 product variant as fixed limits, feature flags and access rules, all assigned
 * in its constructor. The numeric values set the input, output, slot, window, IP stream and
 * bandwidth figures. The flags switch audio, keying, front panel, health monitoring and AVIP
 * features on or off. Each access token pairs an application area with an operation kind and a
 * minimum user role. Model building uses VPModelBuilder, and window quality comes from the VPS10
 * provider.
 */
using Panther.Core.Model;
using Panther.Core.Model.Security;
using Panther.Core.Model.WindowProviders;
using Panther.Core.Providers;
using Panther.Core.Resources;

namespace Panther.Core.Devices.Variants;

/// <summary>
/// Panther.Core.Devices.Variants.VPS7ProductVariant
/// </summary>
public class VPS7ProductVariant : BaseProductVariant
{
    public VPS7ProductVariant()
    {
        this.RootName = LocalStrings.VP_ConfigurationRoot;
        this.Name = LocalStrings.VPS7_Name;
        // Model reads the same VPS7_ModelID string that ProductCodeGeneratorC7Pro1200v1 puts
        // before its product codes.
        this.Model = LocalStrings.VPS7_ModelID;
        this.MaxInputs = 16;
        this.MaxOutputs = 12;
        this.NumberOfSlots = 12;
        this.MaxWindows = 256;
        this.MaxWindowsOnCanvas = 256;
        this.MaxMaximumMemory = 256;
        this.MaxIPStreams = 40;
        this.MaxSystemBandwidthMpix = 8850;
        this.PixelEditorCanvasSize = 64000;
        this.PhyscialEditorCanvasSize = 640000;
        this.SupportsAudioFollowingWindowHint = true;
        this.SupportsAudioBar = true;
        this.SupportsAudio = true;
        this.SupportsAudioEnabled = true;
        this.SupportsKeying = true;
        this.SupportsEnableDisableKeying = true;
        this.SupportsOneSourcePerDeviceSourceLocking = true;
        this.SupportsHighSpeedInputModules = true;

        this.HasFrontPanel = true;
        this.HasFrontPanelBacklight = true;
        this.HasFrontPanelDisplay = true;
        this.SupportsFrontPanelBrightness = true;
        this.SupportsSystemHealthMonitoring = true;
        // Power supply health monitoring is the only flag this constructor sets to false.
        this.SupportsPsuHealthMonitoring = false;
        this.SupportsAVIPOperatingModeChange = true;
        this.SupportsAVIPEncryptedAesStreams = true;

        this.ModelBuilder = new VPModelBuilder();
        // Window quality uses the VPS10 provider, built through ObjectCreator with a null
        // argument.
        this.WindowQualityProvider = ObjectCreator.Create<VPS10WindowQualityProvider>(null);

        // Tokens use either Enabled or Visibilty. The dashboard needs only User. Settings, console
        // and the resolution, equipment and packaged output managers need Administrator. The rest
        // need PowerUser.
        this.AllowedAccessTokens.Add(
            new WallEditorAccessToken()
            {
                SecurityAccessOperation = SecurityAccessOperation.Enabled,
                MinRequiredUserRole = UserRole.PowerUser
            });



        // The dashboard is the only area open to the User role.
        this.AllowedAccessTokens.Add(
            new DashboardAccessToken()
            {
                SecurityAccessOperation = SecurityAccessOperation.Enabled,
                MinRequiredUserRole = UserRole.User
            });

        // Settings are enabled only for Administrator, while the console and manager tokens below
        // use Visibilty.
        this.AllowedAccessTokens.Add(
            new SettingsAccessToken()
            {
                SecurityAccessOperation = SecurityAccessOperation.Enabled,
                MinRequiredUserRole = UserRole.Administrator
            });

        // Sending a configuration is governed by visibility rather than enablement.
        this.AllowedAccessTokens.Add(
            new SendConfigAccessToken()
            {
                SecurityAccessOperation = SecurityAccessOperation.Visibilty,
                MinRequiredUserRole = UserRole.PowerUser
            });

        this.AllowedAccessTokens.Add(
            new ConsoleAccessToken()
            {
                SecurityAccessOperation = SecurityAccessOperation.Visibilty,
                MinRequiredUserRole = UserRole.Administrator
            });

        // Loading and creating offline configurations share the same Enabled rule at PowerUser.
        this.AllowedAccessTokens.Add(
            new LoadOfflineConfigAccessToken()
            {
                SecurityAccessOperation = SecurityAccessOperation.Enabled,
                MinRequiredUserRole = UserRole.PowerUser
            });

        this.AllowedAccessTokens.Add(
            new CreateOfflineConfigAccessToken()
            {
                SecurityAccessOperation = SecurityAccessOperation.Enabled,
                MinRequiredUserRole = UserRole.PowerUser
            });

        this.AllowedAccessTokens.Add(
            new RecentConfigAccessToken()
            {
                SecurityAccessOperation = SecurityAccessOperation.Visibilty,
                MinRequiredUserRole = UserRole.PowerUser
            });

        this.AllowedAccessTokens.Add(
            new ConnectAccessToken()
            {
                SecurityAccessOperation = SecurityAccessOperation.Visibilty,
                MinRequiredUserRole = UserRole.PowerUser
            });

        // The three management areas that follow all use Visibilty with Administrator.
        this.AllowedAccessTokens.Add(
            new ManageResolutionsAccessToken()
            {
                SecurityAccessOperation = SecurityAccessOperation.Visibilty,
                MinRequiredUserRole = UserRole.Administrator
            });

        this.AllowedAccessTokens.Add(
        new ManageEquipmentAccessToken()
        {
            SecurityAccessOperation = SecurityAccessOperation.Visibilty,
            MinRequiredUserRole = UserRole.Administrator
        });

        this.AllowedAccessTokens.Add(
            new ManagePackagedOutputAccessToken()
            {
                SecurityAccessOperation = SecurityAccessOperation.Visibilty,
                MinRequiredUserRole = UserRole.Administrator
            });
    }
}
