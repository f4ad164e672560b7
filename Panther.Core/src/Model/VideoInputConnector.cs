using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using Panther.Core.Extensions;
using Panther.Core.Services;

namespace Panther.Core.Model;

/// <summary>
/// Abstract model of a video input on a card: most settings live in the base value store and are
/// read back by casting GetValue(), while resolution, tiling and source-link state are derived from
/// the owning Card and from the other connectors on it.
/// </summary>
public abstract class VideoInputConnector : InputConnector, IAudioInputConnector
{
    public int DesiredWindowQuality { get; set; } = 4096;
    public int BestWindowQuality { get; set; } = 4096;
    public virtual string DefaultEquipmentName { get; } = "Default 16:9 Source";

    [MvxInject] public IPreviewVideoService PreviewVideoService { get; set; }

    private MvxSubscriptionToken _resolutionPropertyChangedMessageToken;

    public VideoInputConnector()
    {
        // Seeds typed defaults in the base store, so getters that cast GetValue() have a value
        // before any device or file data arrives.
        SetValue(Resolution.NullResolution, nameof(SetResolution), Operation.DefaultValue, true, true);
        SetValue(NULL, nameof(MeasuredResolution), Operation.DefaultValue, true, true);
        SetValue(100, nameof(Contrast), Operation.DefaultValue, true, true);
        SetValue(Core.Model.HDMI.Not_Found, nameof(HDMI), Operation.DefaultValue, true, true);
        SetValue(Core.Model.ColourScale.Auto, nameof(ColourScale), Operation.DefaultValue, true, true);
        SetValue(Core.Model.ColourScale.NotSet, nameof(ColourRangeActive), Operation.DefaultValue, true, true);
        SetValue(Core.Model.ColourSampling.NotSet, nameof(ColourSampling), Operation.DefaultValue, true, true);
        SetValue(Core.Model.OnSrcLossColour.Blue, nameof(OnSrcLossColour), Operation.DefaultValue, true, true);
        SetValue("Off", nameof(TPG), Operation.DefaultValue, true, true);
        SetValue(0, nameof(PreviewVideoType), Operation.DefaultValue, true, true);
        SetValue(NoEquipment, nameof(Equipment), Operation.DefaultValue, true, true);
        SetValue("No", nameof(CanFramelockTo), Operation.DefaultValue, true, true);
        SetValue(Core.Model.Dither.Off, nameof(Dither), Operation.DefaultValue, true, true);
        SetValue(Core.Model.CutToBlack.Off, nameof(CutToBlack), Operation.DefaultValue, true, true);
        SetValue(1, nameof(TileX), Operation.DefaultValue, true, true);
        SetValue(1, nameof(TileY), Operation.DefaultValue, true, true);
        SetValue(Core.Model.AudioEnable.On, nameof(AudioEnable), Operation.DefaultValue, true, true);

        // Subscribes only when an IoC provider exists. The token is kept in a field because
        // MvvmCross messenger subscriptions are weak by default and stop once the token is
        // collected; OnClosed releases it.
        _resolutionPropertyChangedMessageToken = Mvx.IoCProvider?
            .Resolve<IMvxMessenger>().Subscribe<ResolutionPropertyChangedMessage>(OnResolutionPropertyChanged);
    }

    /// <summary>
    /// Any resolution change elsewhere makes bindings re-read Resolutions, since that list comes
    /// from the card and has no setter of its own.
    /// </summary>
    private void OnResolutionPropertyChanged(ResolutionPropertyChangedMessage obj)
    {
        RaisePropertyChanged(nameof(Resolutions));
    }

    /// <summary>
    /// Must run before serialising or deserialising, because both use SourceLink. Configuration is
    /// assigned first because the builder reads it, and the anonymous members carry the names of
    /// SourceLinkDebug's properties, which tie the link object back to this connector.
    /// </summary>
    public virtual void Create(DeviceConfiguration configuration)
    {
        Configuration = configuration;
        SourceLink = Configuration.ModelBuilder.Create<SourceLinkDebug>(new { Configuration, VideoInputConnector = this });
    }

    protected override void OnClosed()
    {
        // Unsubscribes before base teardown; passing by ref lets the helper clear the stored
        // token.
        Messenger?.UnsubscribeGuarded(ref _resolutionPropertyChangedMessageToken);
        base.OnClosed();
    }

    public override void OnDeserialised(XElement node, ISerializeManager manager, params object[] parameters)
    {
        base.OnDeserialised(node, manager, parameters);
        // Runs after loading, so a stored resolution is kept and only a missing one
        // (NullResolution) is replaced.
        SetDefaultResolution();
    }

    public virtual bool SupportsHdr => false;

    /// <summary>
    /// Looks up the card's resolution whose Name equals DefaultResolution, e.g. "1920x1080p60". If
    /// the card lists no such entry, NullResolution is stored and the connector reads as
    /// disconnected. With alwaysSet true, an existing resolution is overwritten too.
    /// </summary>
    public void SetDefaultResolution(bool alwaysSet = false)
    {
        if (alwaysSet || SetResolution == Resolution.NullResolution)
        {
            SetResolution = Resolutions.FirstOrDefault(r => r.Name == DefaultResolution) ??
                            Resolution.NullResolution;
        }
    }

    public virtual IEnumerable<Resolution> Resolutions
    {
        // Falls back to a one-item list holding NullResolution when Card is not an InputCard or
        // gives no list, so pickers always have an entry.
        get => (Card as InputCard)?.Resolutions ??
               new List<Resolution> { Resolution.NullResolution };
        // The assigned value is discarded; setting only raises the change notice.
        set => RaisePropertyChanged(nameof(Resolutions));
    }

    public virtual string DefaultResolution => "1920x1080p60";

    [DoNotResetProperty]
    [PropertyTypeConverter(typeof(ReferencedResolutionTypeConverter))]
    public virtual Resolution SetResolution
    {
        get => (Resolution)GetValue();
        set
        {
            // A null is logged and ignored, so the stored resolution never becomes null and the
            // dependent getters can dereference it.
            if (value == null)
            {
                MvvmCross.MvxOldLog.TaggedTrace("DEBUG", "SetResolution set to null.");
                return;
            }

            // Stored without undo tracking. The dependent notices and the message below are sent
            // on every non-null set, including one that repeats the current value.
            SetValueNoTrackUndo(value);
            RaisePropertyChanged(nameof(IsConnected));
            RaisePropertyChanged(nameof(ActualResolution));
            RaisePropertyChanged(nameof(ActualResolutionText));
            RaisePropertyChanged(nameof(IsSourceLinkResolutionSupported));

            // connection changed
            Messenger?.Publish(new VideoInputConnectionChangedMessage(this, this));
        }
    }

    [DoNotResetProperty]
    public string MeasuredResolution
    {
        get => (string)GetValue();
        set => SetValueNoTrackUndo(value);
    }

    /// <summary>
    /// Null when no Configuration has been assigned yet.
    /// </summary>
    public ObservableNotifiableCollection<Edid> Edids => Configuration?.Resources.Edids;

    [PropertyTypeConverter(typeof(ReferencedEdidTypeConverter))]
    public Edid EDIDFilename
    {
        get => (Edid)GetValue();
        set => SetValue(value);
    }

    public int Brightness
    {
        get => (int)GetValue();
        set => SetValue(value);
    }

    public int Contrast
    {
        get => (int)GetValue();
        set => SetValue(value);
    }

    [DoNotResetProperty]
    public HDMI HDMI
    {
        get => (HDMI)GetValue();
        set => SetValueNoTrackUndo(value);
    }

    /// <summary>
    /// Derived connectors override this to offer a different set of scales.
    /// </summary>
    public virtual ColourScale[] SupportedColourScales => new[]
    {
        Core.Model.ColourScale.Auto,
        Core.Model.ColourScale.SDR_YCCL_601,
        Core.Model.ColourScale.SDR_YCCL_709,
    };

    public ColourScale ColourScale
    {
        get => (ColourScale)GetValue();
        set => SetValue(value);
    }

    [DoNotResetProperty]
    public ColourScale ColourRangeActive
    {
        get => (ColourScale)GetValue();
        set => SetValueNoTrackUndo(value);
    }

    public virtual ColourSampling[] SupportedColourSampling =>
        (Card as InputCard)?.SupportedColourSampling ?? Array.Empty<ColourSampling>();

    public ColourSampling ColourSampling
    {
        get => (ColourSampling)GetValue();
        set => SetValue(value);
    }

    public OnSrcLossColour OnSrcLossColour
    {
        get => (OnSrcLossColour)GetValue();
        set => SetValue(value);
    }

    public string TPG
    {
        get => (string)GetValue();
        set => SetValue(value);
    }

    /// <summary>
    /// Null if no PreviewVideoService was injected.
    /// </summary>
    public SortedDictionary<int, MediaPreview> PreviewVideos => PreviewVideoService?.MediaPreviews;

    public int PreviewVideoType
    {
        get => (int)GetValue();
        set => SetValue(value);
    }

    public Dither Dither
    {
        get => (Dither)GetValue();
        set => SetValue(value);
    }

    public CutToBlack CutToBlack
    {
        get => (CutToBlack)GetValue();
        set => SetValue(value);
    }

    [DoNotResetProperty]
    public string CanFramelockTo
    {
        get => (string)GetValue();
        set => SetValueNoTrackUndo(value);
    }

    /// <summary>
    /// True only for connectors numbered 2 or lower.
    /// </summary>
    public virtual bool CanLockTo => Number <= 2;

    public static string NoEquipment => "[none]";

    [DoNotResetProperty]
    public string Equipment
    {
        get => (string)GetValue();
        // Double quotes are removed before storing. The value must not be null, because Replace is
        // called on it.
        set => SetValue(value.Replace("\"", ""));
    }

    /// <summary>
    /// False for null, empty, or the "[none]" placeholder.
    /// </summary>
    public bool HasEquipment => !string.IsNullOrEmpty(Equipment) && Equipment != NoEquipment;
    public bool IsDefaultEquipment => DefaultEquipmentName == Equipment;
    public bool CanAudioEnable => Configuration?.SystemSettings.SupportsAudioEnabled ?? false;

    public AudioEnable AudioEnable
    {
        get => (AudioEnable)GetValue();
        set => SetValue(value);
    }

    public int AudioLevel
    {
        get => (int)GetValue();
        set => SetValue(value);
    }

    public AudioMute AudioMute
    {
        get => (AudioMute)GetValue();
        set => SetValue(value);
    }

    /// <summary>
    /// A connector counts as connected once any resolution other than NullResolution is set.
    /// </summary>
    public virtual bool IsConnected => SetResolution != Resolution.NullResolution;

    /// <summary>
    /// Defaults to ActualResolution; overrides can report a different size.
    /// </summary>
    public virtual (int Width, int Height, ScanType ScanType, double Fresh) AdjustedResolution => ActualResolution;

    /// <summary>
    /// Takes the first TileX*TileY video connectors in the card's order, whatever this connector's
    /// own position. For example, 2x2 tiling gives the first four. The result is null when Card is
    /// not an IInputCard.
    /// </summary>
    public IEnumerable<VideoInputConnector> LinkedSources => (Card as IInputCard)?.InputConnectors
        .OfType<VideoInputConnector>()
        .Take(NumberOfLinkedSources);

    /// <summary>
    /// True only when the first linked source has a non-empty measured resolution that matches this
    /// connector's measurement exactly.
    /// </summary>
    public bool IsSourceLinkResolutionSupported =>
        !string.IsNullOrEmpty(SourceLinkedIn1?.MeasuredResolution) &&
        SourceLinkedIn1.MeasuredResolution.Equals(MeasuredResolution);

    /// <summary>
    /// For slot 3 with 2x2 tiling this yields "s3i1+2+3+4".
    /// </summary>
    public string SourceLinkedAutoAlias => $"s{Card?.Slot?.Number}i" +
                                           $"{string.Join("+", LinkedSources.Select(i => i.Number))}";

    public VideoInputConnector SourceLinkedIn1 => LinkedSources.FirstOrDefault();

    /// <summary>
    /// True for connectors numbered 2 up to the first source's linked count. With the first source
    /// tiled 2x1, connector 2 is true and connectors 1 and 3 are false.
    /// </summary>
    public bool IsSourceLinkedToIn1 => !(Number <= 1 || Number > SourceLinkedIn1.NumberOfLinkedSources);

    public int NumberOfLinkedSources => TileX * TileY;

    /// <summary>
    /// Multiplies the set resolution by the tile counts. A 1920x1080 set resolution with TileX 2
    /// and TileY 1 gives 3840x1080, while scan type and rate pass through unchanged.
    /// </summary>
    public virtual (int Width, int Height, ScanType ScanType, double Fresh) ActualResolution =>
        new(SetResolution.HActive * TileX, SetResolution.VActive * TileY,
            SetResolution.ScanType, SetResolution.VFrequency);

    public string ActualResolutionText
    {
        get
        {
            var (width, height, scanType, frameRate) = ActualResolution;

            // A zero width returns NULL instead of text such as "0x0".
            if (width == 0)
                return NULL;

            // Width, height, the ScanType's string form, then the rate with at most two decimals,
            // so 60.0 prints as "60" and 59.94 stays "59.94".
            return $"{width}x{height}{scanType}{frameRate:0.##}";
        }
    }

    public bool IsSourceLinking
    {
        get => (bool)GetValue();
        set => SetValue(value);
    }

    public int TileX
    {
        get => (int)GetValue();
        set
        {
            // Dependents are refreshed only when SetValue reports a change. IsSourceLinking is
            // recomputed from both axes, so it stays true while either count is above 1.
            if (SetValue(value))
            {
                IsSourceLinking = TileX > 1 || TileY > 1;
                RaisePropertyChanged(nameof(NumberOfLinkedSources));
                RaisePropertyChanged(nameof(IsSourceLinkedToIn1));
                RaisePropertyChanged(nameof(SourceLinkedAutoAlias));
                RaisePropertyChanged(nameof(ActualResolution));
                RaisePropertyChanged(nameof(ActualResolutionText));
            }
        }
    }

    public int TileY
    {
        get => (int)GetValue();
        set
        {
            if (SetValue(value))
            {
                IsSourceLinking = TileX > 1 || TileY > 1;
                RaisePropertyChanged(nameof(NumberOfLinkedSources));
                RaisePropertyChanged(nameof(IsSourceLinkedToIn1));
                RaisePropertyChanged(nameof(SourceLinkedAutoAlias));
                RaisePropertyChanged(nameof(ActualResolution));
                RaisePropertyChanged(nameof(ActualResolutionText));
            }
        }
    }

    public SourceLinkDebug SourceLink { get; private set; }

    public override void OnSerialise(XElement node, ISerializeManager manager)
    {
        // The SourceLink element is written only for cards that support source linking. It is
        // appended before the base content, under a name prefixed with the parent node's name.
        if (Card is InputCard { SupportsSourceLinking: true })
        {
            var sourceLinkNode = new XElement(node.PrefixWithParentNodeName("SourceLink"));
            node.Add(sourceLinkNode);
            SourceLink.Serialise(sourceLinkNode, manager);
        }
        base.OnSerialise(node, manager);
    }

    public override void OnDeserialise(XElement node, ISerializeManager manager, params object[] parameters)
    {
        base.OnDeserialise(node, manager, parameters);
        // Tries the prefixed name first, then a plain "SourceLink" element, so files written
        // either way load.
        var sourceLinkNode =
            node.Element(node.PrefixWithParentNodeName("SourceLink")) ??
            node.Element("SourceLink");

        if (sourceLinkNode != null)
        {
            SourceLink.Deserialise(sourceLinkNode, manager);
        }
    }
}

/// <summary>
/// Holds one connector's source-link sync state: SyncStatus drives the derived flags, and the four
/// counters are read through polling.
/// </summary>
public class SourceLinkDebug : DeviceModel
{
    public SourceLinkDebug()
    {
        // Default in place so the int getter has a value before the first status arrives.
        SetValue(0x0f, nameof(SyncStatus), Operation.DefaultValue, true, true);
    }

    public override string FullName
    {
        // Derived from the owning connector's name, so VideoInputConnector must be assigned before
        // this is read.
        get => $"{VideoInputConnector.FullName}.SourceLink";
        set => base.FullName = value;
    }

    public VideoInputConnector VideoInputConnector { get; set; }

    [SerializationOrder(10)]
    public int SyncStatus
    {
        get => (int)GetValue();
        set
        {
            // Flag notices are raised only when the stored status actually changes.
            if (SetValueNoTrackUndo(value))
            {
                RaisePropertyChanged(nameof(IsSourceLinked));
                RaisePropertyChanged(nameof(HasSyncTotalError));
                RaisePropertyChanged(nameof(HasSyncOffsetError));
                RaisePropertyChanged(nameof(HasSyncDriftError));
            }
        }
    }

    /// <summary>
    /// Each error flag below is true only when SyncOk is clear and its own bit is also clear, so a
    /// linked source reports no errors.
    /// </summary>
    public bool IsSourceLinked => (SyncStatus & (int)SyncStatusFlags.SyncOk) != 0;
    public bool HasSyncTotalError => !IsSourceLinked && (SyncStatus & (int)SyncStatusFlags.SyncTotal) == 0;
    public bool HasSyncOffsetError => !IsSourceLinked && (SyncStatus & (int)SyncStatusFlags.SyncOffset) == 0;
    public bool HasSyncDriftError => !IsSourceLinked && (SyncStatus & (int)SyncStatusFlags.SyncDrift) == 0;

    [SerializationOrder(20)]
    public int SyncTotal
    {
        get => (int)GetValue();
        set => SetValueNoTrackUndo(value);
    }

    [SerializationOrder(30)]
    public int SyncFrames
    {
        get => (int)GetValue();
        set => SetValueNoTrackUndo(value);
    }

    [SerializationOrder(40)]
    public int SyncOffset
    {
        get => (int)GetValue();
        set => SetValueNoTrackUndo(value);
    }

    [SerializationOrder(50)]
    public int SyncDrift
    {
        get => (int)GetValue();
        set => SetValueNoTrackUndo(value);
    }

    /// <summary>
    /// Lists the four counters for polling, lazily, one item per counter. SyncStatus is not part of
    /// this list.
    /// </summary>
    public IEnumerable<UpdatePropertyItem> GetUpdatePollingProperties()
    {
        yield return new UpdatePropertyItem(this, nameof(SyncTotal));
        yield return new UpdatePropertyItem(this, nameof(SyncFrames));
        yield return new UpdatePropertyItem(this, nameof(SyncOffset));
        yield return new UpdatePropertyItem(this, nameof(SyncDrift));
    }
}

/// <summary>
/// Published by SetResolution, with the connector passed as both sender and payload.
/// </summary>
public class VideoInputConnectionChangedMessage : MvxMessage
{
    public VideoInputConnector Connector { get; protected set; }

    public VideoInputConnectionChangedMessage(object sender, VideoInputConnector connector) : base(sender)
    {
        Connector = connector;
    }
}

/// <summary>
/// Carries only its sender and no other data.
/// </summary>
public class RefreshVideoInputsMessage : MvxMessage
{
    public RefreshVideoInputsMessage(object sender) : base(sender)
    {
    }
}
