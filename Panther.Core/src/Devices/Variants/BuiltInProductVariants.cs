/*
 * Defines the built-in product variants. Each constructor fills in capacity limits, feature flags,
 * a window-quality provider from ObjectCreator, and an access-token list that pairs a feature area
 * with an operation kind and the lowest user role allowed. VWP2S17ProductVariant adds extra
 * behaviour. Its constructor ends by building a slot-to-group table, which
 * ApplyAssignCardToSlotRules uses to give each card a group. AvailableOutputsFor uses output
 * groups to limit which free outputs may join a layout, and CreateWindow treats window IDs above
 * 1000 as fixed windows tied to one input.
 */
namespace Panther.Core.Devices.Variants
{
    using System.Collections.Generic;
    using System.Linq;
    using Panther.Core.Model;
    using Panther.Core.Model.Security;
    using Panther.Core.Model.WindowProviders;
    using Panther.Core.Providers;
    using Panther.Core.Resources;

    /// <summary>
    /// First variant of the VWP1 family: 16 inputs, 20 outputs, 18 slots and 36 windows, with
    /// audio, keying, per-output source locking and AVIP mode-change and AES-stream support.
    /// </summary>
    public class VWP1S20ProductVariant : BaseProductVariant
    {
        public VWP1S20ProductVariant()
        {
            // Properties this constructor does not set keep the values BaseProductVariant gives
            // them.
            this.RootName               = LocalStrings.VWP_ConfigurationRoot;
            this.Name                   = LocalStrings.VWP1S20_Name;
            this.Model                  = LocalStrings.VWP1S20_ModelID;
            this.MaxInputs              = 16;
            this.MaxOutputs             = 20;
            this.NumberOfSlots          = 18;
            this.MaxWindows             = 36;
            this.MaxIPStreams           = 40;

            this.SupportsAudioFollowingWindowHint = true;
            this.SupportsAudioBar                 = true;
            this.SupportsAudio                    = true;
            this.SupportsAudioEnabled             = true;
            this.SupportsPerOutputSourceLocking   = true;
            this.SupportsKeying = true;
            this.SupportsAVIPOperatingModeChange = true;
            this.SupportsAVIPEncryptedAesStreams = true;
            this.WindowQualityProvider = ObjectCreator.Create<WindowQualityProvider>();

            // Only the Dashboard token admits plain Users. Settings, ManageResolutions and
            // ManageEquipment need an Administrator, and every other token needs a PowerUser.
            // Tokens marked Visibilty and tokens marked Enabled are separate kinds of operation,
            // even for the same role.
            this.AllowedAccessTokens.Add(new WallEditorAccessToken          { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new DashboardAccessToken           { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.User });
            this.AllowedAccessTokens.Add(new SettingsAccessToken            { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.Administrator });
            this.AllowedAccessTokens.Add(new SendConfigAccessToken          { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new ConsoleAccessToken             { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new LoadOfflineConfigAccessToken   { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new CreateOfflineConfigAccessToken { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new RecentConfigAccessToken        { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new ConnectAccessToken             { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new ManageResolutionsAccessToken   { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.Administrator });
            this.AllowedAccessTokens.Add(new ManageEquipmentAccessToken     { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.Administrator });
        }
    }

    /// <summary>
    /// Has the same feature flags and access tokens as VWP1S20ProductVariant, but smaller limits:
    /// 12 inputs, 12 outputs, 6 slots and 28 windows.
    /// </summary>
    public class VWP1S6ProductVariant : BaseProductVariant
    {
        public VWP1S6ProductVariant()
        {
            this.RootName               = LocalStrings.VWP_ConfigurationRoot;
            this.Name                   = LocalStrings.VWP1S6_Name;
            this.Model                  = LocalStrings.VWP1S6_ModelID;
            this.MaxInputs              = 12;
            this.MaxOutputs             = 12;
            this.NumberOfSlots          = 6;
            this.MaxWindows             = 28;
            this.MaxIPStreams           = 40;

            this.SupportsAudioFollowingWindowHint = true;
            this.SupportsAudioBar                 = true;
            this.SupportsAudio                    = true;
            this.SupportsAudioEnabled             = true;
            this.SupportsPerOutputSourceLocking   = true;
            this.SupportsKeying = true;
            this.SupportsAVIPOperatingModeChange = true;
            this.SupportsAVIPEncryptedAesStreams = true;
            this.WindowQualityProvider = ObjectCreator.Create<WindowQualityProvider>();

            this.AllowedAccessTokens.Add(new WallEditorAccessToken          { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new DashboardAccessToken           { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.User });
            this.AllowedAccessTokens.Add(new SettingsAccessToken            { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.Administrator });
            this.AllowedAccessTokens.Add(new SendConfigAccessToken          { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new ConsoleAccessToken             { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new LoadOfflineConfigAccessToken   { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new CreateOfflineConfigAccessToken { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new RecentConfigAccessToken        { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new ConnectAccessToken             { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new ManageResolutionsAccessToken   { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.Administrator });
            this.AllowedAccessTokens.Add(new ManageEquipmentAccessToken     { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.Administrator });
        }
    }

    /// <summary>
    /// The smallest VWP1 variant. Unlike the other two VWP1 classes, it also sets the audio tab,
    /// the audio window output hint name, a front panel with button mapping and brightness, and
    /// standby support.
    /// </summary>
    public class VWP1S4ProductVariant : BaseProductVariant
    {
        public VWP1S4ProductVariant()
        {
            this.RootName                         = LocalStrings.VWP_ConfigurationRoot;
            this.Name                             = LocalStrings.VWP1S4_Name;
            this.Model                            = LocalStrings.VWP1S4_ModelID;
            this.MaxInputs                        = 6;
            this.MaxOutputs                       = 6;
            this.NumberOfSlots                    = 4;
            this.MaxWindows                       = 20;
            this.MaxIPStreams                     = 40;
            this.SupportsAudio                    = true;
            this.SupportsAudioTab                 = true;
            this.SupportsAudioWindowOutputHintName = true;
            this.SupportsAudioFollowingWindowHint  = true;
            this.SupportsAudioBar                 = true;
            this.SupportsAudioEnabled             = true;
            this.HasFrontPanel                    = true;
            this.SupportsFrontPanelButtonMapping  = true;
            this.SupportsFrontPanelBrightness     = true;
            this.SupportsStandby                  = true;
            this.SupportsPerOutputSourceLocking   = true;
            this.SupportsKeying = true;
            this.SupportsAVIPOperatingModeChange = true;
            this.SupportsAVIPEncryptedAesStreams = true;
            this.WindowQualityProvider = ObjectCreator.Create<WindowQualityProvider>();

            this.AllowedAccessTokens.Add(new WallEditorAccessToken          { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new DashboardAccessToken           { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.User });
            this.AllowedAccessTokens.Add(new SettingsAccessToken            { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.Administrator });
            this.AllowedAccessTokens.Add(new SendConfigAccessToken          { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new ConsoleAccessToken             { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new LoadOfflineConfigAccessToken   { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new CreateOfflineConfigAccessToken { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new RecentConfigAccessToken        { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new ConnectAccessToken             { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new ManageResolutionsAccessToken   { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.Administrator });
            this.AllowedAccessTokens.Add(new ManageEquipmentAccessToken     { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.Administrator });
        }
    }

    /// <summary>
    /// VWP2 variant with its own configuration root and VWP2ModelBuilder. It adds limits on canvas
    /// windows, memory, system bandwidth and editor canvas sizes. It sets one-source-per-device
    /// source locking in place of per-output locking, and groups its output cards by slot.
    /// </summary>
    public class VWP2S17ProductVariant : BaseProductVariant
    {
        /// <summary>
        /// Slot-to-group table. The field initializer runs before the constructor body, so the list
        /// already exists when CreateOutputGroups fills it. ApplyAssignCardToSlotRules reads it
        /// each time a card is put in a slot.
        /// </summary>
        public IList<OutputGroup> OutputGroups = new List<OutputGroup>();

        public VWP2S17ProductVariant()
        {
            this.RootName               = LocalStrings.VWP2_ConfigurationRoot;
            this.Name                   = LocalStrings.VWP2S17_Name;
            this.Model                  = LocalStrings.VWP2S17_ModelID;
            this.MaxInputs              = 16;
            this.MaxOutputs             = 20;
            this.NumberOfSlots          = 17;
            this.MaxWindows             = 64;
            this.MaxWindowsOnCanvas     = 64;
            this.MaxMaximumMemory       = 64;
            this.MaxIPStreams           = 40;
            this.MaxSystemBandwidthMpix = 8850;
            this.PixelEditorCanvasSize  = 64000;
            this.PhyscialEditorCanvasSize = 640000;

            this.SupportsAudioFollowingWindowHint      = true;
            this.SupportsAudioBar                      = true;
            this.SupportsAudio                         = true;
            this.SupportsAudioEnabled                  = true;
            this.SupportsKeying                        = true;
            this.SupportsEnableDisableKeying           = true;
            this.SupportsOneSourcePerDeviceSourceLocking = true;
            this.SupportsHighSpeedInputModules         = true;
            this.SupportsFixedWindowScalers            = true;

            this.HasFrontPanel                         = true;
            this.HasFrontPanelBacklight                = true;
            this.HasFrontPanelDisplay                  = true;

            this.SupportsSystemHealthMonitoring        = true;
            this.SupportsAVIPOperatingModeChange       = true;
            this.SupportsAVIPEncryptedAesStreams       = true;

            // CreateWindow creates fixed windows through this builder, so it must be set before
            // any window ID above 1000 is handled.
            this.ModelBuilder                          = new VWP2ModelBuilder();

            this.WindowQualityProvider                 = ObjectCreator.Create<WindowQualityProvider>();

            this.AllowedAccessTokens.Add(new WallEditorAccessToken          { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new DashboardAccessToken           { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.User });
            this.AllowedAccessTokens.Add(new SettingsAccessToken            { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.Administrator });
            this.AllowedAccessTokens.Add(new SendConfigAccessToken          { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            // The console token here needs an Administrator, where the VWP1 variants allow a
            // PowerUser.
            this.AllowedAccessTokens.Add(new ConsoleAccessToken             { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.Administrator });
            this.AllowedAccessTokens.Add(new LoadOfflineConfigAccessToken   { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new CreateOfflineConfigAccessToken { SecurityAccessOperation = SecurityAccessOperation.Enabled, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new RecentConfigAccessToken        { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new ConnectAccessToken             { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.PowerUser });
            this.AllowedAccessTokens.Add(new ManageResolutionsAccessToken   { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.Administrator });
            this.AllowedAccessTokens.Add(new ManageEquipmentAccessToken     { SecurityAccessOperation = SecurityAccessOperation.Visibilty, MinRequiredUserRole = UserRole.Administrator });

            // Runs after all other properties are set. Because the method is virtual, an override
            // in a derived class runs before that class's own constructor body, so it cannot rely
            // on fields that body sets.
            CreateOutputGroups();
        }

        /// <summary>
        /// Slots 3, 6 and 9 map to group 1; slots 12, 15 and 16 map to group 2; slot 17 maps to
        /// group 3. Any slot not listed ends up in group 0 through ApplyAssignCardToSlotRules.
        /// </summary>
        protected virtual void CreateOutputGroups()
        {
            this.OutputGroups.Add(new OutputGroup(3, 1));
            this.OutputGroups.Add(new OutputGroup(6, 1));
            this.OutputGroups.Add(new OutputGroup(9, 1));
            this.OutputGroups.Add(new OutputGroup(12, 2));
            this.OutputGroups.Add(new OutputGroup(15, 2));
            this.OutputGroups.Add(new OutputGroup(16, 2));
            this.OutputGroups.Add(new OutputGroup(17, 3));
        }

        public override void ApplyAssignCardToSlotRules(Card item)
        {
            // The base rules run first, and the card's Group is overwritten afterwards.
            base.ApplyAssignCardToSlotRules(item);
            // Takes the first table entry whose slot matches. For example, a card in slot 12 gets
            // group 2, and a card in slot 4 finds no entry and gets 0. item.Slot is read for each
            // entry, so it must be set whenever the table is not empty.
            var outputGroup = this.OutputGroups.FirstOrDefault(g => item.Slot.Number == g.SlotNumber);
            item.Group = outputGroup?.Group ?? 0;
        }

        /// <summary>
        /// An output is offered only if its own Layout is NoLayout and every output in its group is
        /// either free or already on the requested layout. Take A (group 1, free), B (group 1, on
        /// L1) and C (group 2, free). For L1, both A and C are returned; for L2, only C is, because
        /// B ties group 1 to L1.
        /// </summary>
        public override IEnumerable<VideoOutputConnector> AvailableOutputsFor(Layout layout)
        {
            // Both queries are deferred. They read Configuration.AllVideoOutputs only when the
            // result is enumerated, and the grouping is rebuilt for each candidate output.
            var unassignedOuputs = Configuration.AllVideoOutputs.Where(o => o.Layout == Layout.NoLayout);
            var outputByGroups = Configuration.AllVideoOutputs.GroupBy(c => c.Group);
            // First always finds a group here, because each candidate comes from the same
            // collection that was grouped. Outputs with Group 0 also form one group, so they
            // constrain each other too.
            return unassignedOuputs.Where(o => outputByGroups.First(g => g.Key == o.Group).Select(c => c).All(c => c.Layout == layout || c.Layout == Layout.NoLayout));
        }

        /// <summary>
        /// One row of the slot-to-group table: a card slot number and the group that cards in that
        /// slot receive.
        /// </summary>
        public class OutputGroup
        {
            public int SlotNumber { get; set; }

            public int Group { get; set; }

            public OutputGroup(int slotNumber, int group)
            {
                this.SlotNumber = slotNumber;
                this.Group      = group;
            }
        }

        /// <summary>
        /// IDs above 1000 encode slot × 1000 + channel. For example, 3002 becomes a fixed window
        /// for channel 2 on slot 3. An ID of exactly 1000 or less goes to the base class.
        /// </summary>
        public override Window CreateWindow(int windowID, bool shouldAssignInput = true)
        {
            if (windowID > 1000)
            {
                // The cast throws InvalidCastException if the builder returns anything other than
                // a FixedWindow.
                var newFixedWindow = (FixedWindow)this.ModelBuilder.Create<FixedWindow>(new { configuration = Configuration, id = windowID });

                if (shouldAssignInput)
                {
                    var assInputChannel = windowID % 1000;
                    var assInputSlot = windowID / 1000;
                    // Matches both the input's channel number and its card's slot. If no input
                    // matches, the fixed window is returned with no input and no quality assigned.
                    var input = Configuration.AllVideoInputs.FirstOrDefault(i => i.Number == assInputChannel && i.Card.Slot.Number == assInputSlot);
                    if (input != null)
                    {
                        newFixedWindow.Input = (IWindowSource)input;
                        // Quality is assigned only after Input is set, and only when a matching
                        // input exists.
                        newFixedWindow.AssignFixedWindowsQuality();
                    }
                }

                return newFixedWindow;
            }
            else
            {
                // shouldAssignInput is passed on to the base call.
                return base.CreateWindow(windowID, shouldAssignInput);
            }
        }
    }
}
