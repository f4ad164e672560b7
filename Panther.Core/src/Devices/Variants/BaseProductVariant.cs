/*
 * Describes one hardware product variant: its capacity limits, canvas sizes, feature flags and
 * access tokens, with defaults that subclass constructors overwrite. The audio sub-feature flags
 * report true only while SupportsAudio is also true. Windows and labels are built through
 * ModelBuilder and handed the current Configuration, so Configuration must be assigned before
 * either factory method is called. Compatibility checks resolve the vendor service from the
 * MvvmCross IoC container at call time.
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
    public abstract class BaseProductVariant
    {
        /// <summary>
        /// Raw values of the audio sub-feature flags. Each public getter ANDs its field with
        /// SupportsAudio when read, so the order in which a constructor sets these flags and
        /// SupportsAudio does not matter.
        /// </summary>
        private bool _supportsAudioBar;
        private bool _supportsAudioTab;
        private bool _supportsAudioWindowOutputHintName;
        private bool _supportsAudioFollowingWindowHint;
        private bool _supportsAudioEnabled;

        public string RootName { get; set; }

        public string Name { get; set; }

        public string Model { get; set; }

        public int MaxInputs { get; set; }

        public int MaxOutputs { get; set; }
        
        public int NumberOfSlots { get; set; }

        public int MaxWindows { get; set; }

        public int MaxPreviewWindows { get; set; } = 16;

        public int MaxWindowsOnCanvas { get; set; } = 14;

        public int MaxMaximumMemory { get; set; } = 16;

        public int MaxIPStreams { get; set; } = 20;

        public int MaxCustomResolutions { get; set; } = 20;

        public int MaxSystemBandwidthMpix {  get; set; } = 600; 

        public CloneOutput CloneOutputDefault { get; set; }

        public int PhyscialEditorCanvasSize { get; protected set; } = 160000;

        public int PixelEditorCanvasSize { get; protected set; } = 16000;

        /// <summary>
        /// A square centred on the origin. With the default size of 16000 the offset is 16000 / 2 *
        /// -1 = -8000, giving (-8000, -8000, 16000, 16000).
        /// </summary>
        public PortableRect PixelEditorCanvasRect
        {
            get
            {
                // Integer division runs first, so an odd size such as 16001 gives an offset of
                // -8000, and the rectangle reaches one unit further on the positive side.
                var uiOffset = PixelEditorCanvasSize / 2 * -1;
                return new PortableRect(uiOffset, uiOffset, PixelEditorCanvasSize, PixelEditorCanvasSize);
            }
        }

        public int MaxOverlapPixels { get; set; } = 500;

        public int MaxLabels { get; set; } = 222;

        public int Max4KLabels { get; set; } = 14;

        /// <summary>
        /// Example: with SupportsAudioBar set true but SupportsAudio left false, the getter returns
        /// false. The stored value comes back into effect as soon as SupportsAudio is set true.
        /// </summary>
        public bool SupportsAudioBar
        {
            get => this._supportsAudioBar && SupportsAudio;
            set => this._supportsAudioBar = value;
        }

        public bool SupportsAudioTab
        {
            get => this._supportsAudioTab && SupportsAudio;
            set => this._supportsAudioTab = value;
        }

        public bool SupportsAudioWindowOutputHintName
        {
            get => this._supportsAudioWindowOutputHintName && SupportsAudio;
            set => this._supportsAudioWindowOutputHintName = value;
        }

        public bool SupportsAudioFollowingWindowHint
        {
            get => this._supportsAudioFollowingWindowHint && SupportsAudio;
            set => this._supportsAudioFollowingWindowHint = value;
        }

        public bool SupportsAudioEnabled
        {
            get => this._supportsAudioEnabled && SupportsAudio;
            set => this._supportsAudioEnabled = value;
        }
        public bool SupportsAudio { get; set; }

        public bool HasFrontPanel { get; set; } = false;
        public bool HasFrontPanelBacklight { get; set; } = false;
        public bool HasFrontPanelDisplay { get; set; } = false;
        public bool SupportsFrontPanelBrightness { get; set; } = false;
        public bool SupportsFrontPanelButtonMapping { get; set; } = false;
        public bool SupportsFrontPanelLogo { get; set; } = false;

        public bool SupportsStandby { get; set; }

        public bool SupportsOneSourcePerDeviceSourceLocking { get; set; } = false;

        public bool SupportsPerOutputSourceLocking { get; set; } = false;

        public bool SupportsFixedWindowScalers { get; set; } = false;

        public bool SupportsHighSpeedInputModules { get; set; } = false;

        public bool SupportsSystemHealthMonitoring { get; set; } = false;

        public bool SupportsPsuHealthMonitoring { get; set; } = true;

        public bool SupportsKeying { get; set; } = false;

        public bool SupportsEnableDisableKeying { get; set; } = false;

        public bool SupportsAVIPOperatingModeChange { get; set; } = false;

        public bool SupportsAVIPEncryptedAesStreams { get; set; } = false;

        public bool SupportsAVIPPlayToEnd { get; set; } = true;

        /// <summary>
        /// Get-only list created once per instance. Subclass constructors add their tokens to it,
        /// and because it is a list, adding the same token type twice keeps both entries.
        /// </summary>
        public List<BaseSecurityAccessToken> AllowedAccessTokens { get; } = new();

        /// <summary>
        /// The base filter accepts every resolution.
        /// </summary>
        public virtual bool VideoOutputResolutionsSupportedFilter(Resolution r)
        {
            return true;
        }

        /// <summary>
        /// The layout is not read here, and the result is every video output of Configuration. A
        /// null Configuration throws NullReferenceException.
        /// </summary>
        public virtual IEnumerable<VideoOutputConnector> AvailableOutputsFor(Layout layout)
        {
            return this.Configuration.AllVideoOutputs;
        }

        /// <summary>
        /// The base rule set is empty, so assigning a card to a slot is left unchanged.
        /// </summary>
        public virtual void ApplyAssignCardToSlotRules(Card item)
        {
        }

        /// <summary>
        /// The anonymous object passes the configuration and id to the model builder. The base
        /// version does not read shouldAssignInput.
        /// </summary>
        public virtual Window CreateWindow(int windowID, bool shouldAssignInput = true)
        {
            var window = this.ModelBuilder.Create<Window>(new { configuration = this.Configuration, id = windowID });
 
            return window;
        }

        /// <summary>
        /// Labels start as NotSetLabel instances that carry the given number.
        /// </summary>
        public virtual Label CreateLabel(int labelID)
        {
            var label = this.ModelBuilder.Create<NotSetLabel>(new { configuration = this.Configuration, number = labelID });
            return label;
        }
        
        public WindowQualityProvider WindowQualityProvider { get; set; }
        public DeviceConfiguration Configuration { get; set; }
        /// <summary>
        /// A plain ModelBuilder by default. The VPS10 constructor replaces it with VPModelBuilder,
        /// which changes what CreateWindow and CreateLabel produce.
        /// </summary>
        public IModelBuilder ModelBuilder { get; set; } = new ModelBuilder();

        /// <summary>
        /// Returns false when the resolved service or its Vendor is null. Otherwise the vendor's
        /// ValidateSupportedModelNumber decides.
        /// </summary>
        public virtual bool IsCompatibileWith(string modelNumber)
        {
            var vendorService = Mvx.IoCProvider.Resolve<IVendorService>();
            var vendor = vendorService?.Vendor;
            return vendor is not null && vendor.ValidateSupportedModelNumber(modelNumber);

        }

        /// <summary>
        /// The operating mode is ignored here, and the check falls back to the single-argument
        /// overload.
        /// </summary>
        public virtual bool IsCompatibileWith(string modelNumber, string operatingMode) => IsCompatibileWith(modelNumber);
    }
}
