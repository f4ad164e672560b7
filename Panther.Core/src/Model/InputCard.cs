/*
 * InputCard is the base for cards with input connectors. It owns the connector collection, lists
 * the configuration's resolutions that the card supports in a fixed order, and derives lock and
 * source-link state from them. It subscribes to resolution-change messages at construction,
 * unsubscribes on closing, and drops its connectors on close. Serialisation writes one child
 * element per connector.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Panther.Core.Devices;
using Panther.Core.Extensions;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Model;

public abstract class InputCard : Card, IInputCard
{
    /// <summary>
    /// Kept so OnClosing can unsubscribe. UnsubscribeGuarded takes it by reference.
    /// </summary>
    private MvxSubscriptionToken _resolutionPropertyChangedMessageMessageToken;
    public InputConnectorCollection InputConnectors { get; private set; }
    /// <summary>
    /// Subclasses add clock values in their setup. A card that adds none leaves this list empty.
    /// </summary>
    public List<int> SupportedCustomPixelClockValues = new();

    public virtual int InterlacedBandwidthMultiplier => 1;

    public virtual bool SupportsSourceLinking => false;
    /// <summary>
    /// When true, Resolutions begins with Resolution.NullResolution.
    /// </summary>
    public bool IncludeNullInResolutions { get; set; } = true;


    public InputCard()
    {
        SetValue(AllowedCardCategory.Input, "AllowedCardCategory");
        InputConnectors = new InputConnectorCollection(this);
        // Resolves the messenger from the MvvmCross IoC container, so IMvxMessenger must be
        // registered before any input card is constructed.
        _resolutionPropertyChangedMessageMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<ResolutionPropertyChangedMessage>(OnResolutionPropertyChanged);
    }
    
    private void OnResolutionPropertyChanged(ResolutionPropertyChangedMessage obj)
    {
        // Any resolution change in the model tells listeners to re-read the Resolutions list.
        RaisePropertyChanged("Resolutions");
    }

    public virtual IEnumerable<Resolution> Resolutions
    {
        get
        {
            if (IncludeNullInResolutions)
            {
                yield return Resolution.NullResolution;
            }

            // Enumerated lazily against Configuration.Resources, so Configuration must be set
            // before anyone iterates. Sorting is by (HActive, VActive) descending, then frequency
            // descending, then ScanType ascending. For example, 3840x2160 comes before 1920x1080,
            // and at the same size 60 comes before 50. Resolutions with a pixel clock of zero or
            // less are dropped.
            foreach (var r in Configuration.Resources.Resolutions.OrderByDescending(r => (r.HActive, r.VActive)).ThenByDescending(r => r.VFrequency).ThenBy(r => r.ScanType).Where(r => IsSupportedResolution(r) && r.PixelClock > 0))
            {
                yield return r;
            }
        }
    }

    public virtual bool IsSupportedResolution(Resolution r)
    {
        // The base accepts nothing, so a subclass that does not override this lists only the null
        // entry.
        return false;
    }

    public virtual IEnumerable<Resolution> LockableResolutions
    {
        get
        {
            yield return Resolution.NullResolution;
            foreach (var i in Resolutions)
            {
                // The first frame-rate entry is skipped, and each remaining entry is compared to
                // the resolution with ==.
                if (Configuration.SupportedOutputFrameRates.Skip(1).Any(f => f == i))
                {
                    yield return i;
                }
            }
        }
    }

    public virtual ColourSampling[] SupportedColourSampling => [];

    public override IEnumerable<Connector> GetConnectors()
    {
        foreach (var c in InputConnectors)
        {
            yield return c;
        }
    }

    /// <summary>
    /// Requires every video input both to support source-link resolutions and to be linked. With no
    /// video inputs, All returns true.
    /// </summary>
    public bool IsSourcesLinked => InputConnectors.OfType<VideoInputConnector>().All(i => i.IsSourceLinkResolutionSupported && (i.SourceLink?.IsSourceLinked ?? false));

    public void SourceLinkedChanged()
    {
        RaisePropertyChanged("IsSourcesLinked");
        // Also refreshes every video input's IsSourceLinkResolutionSupported, since that feeds
        // IsSourcesLinked.
        InputConnectors.OfType<VideoInputConnector>().ForEach(v => { v.RaisePropertyChanged("IsSourceLinkResolutionSupported"); });
    }

    protected override void OnClosing()
    {
        // Unsubscribes before the base closing logic runs, so no further messages reach this card.
        Messenger?.UnsubscribeGuarded(ref _resolutionPropertyChangedMessageMessageToken);
        base.OnClosing();
    }

    protected override void OnClosed()
    {
        InputConnectors.Clear();
        // After this, InputConnectors is null. Members that read it, such as GetConnectors and
        // IsSourcesLinked, are usable only before OnClosed.
        InputConnectors = null;
        base.OnClosed();
    }

    public override void OnSerialise(XElement node, ISerializeManager manager)
    {
        base.OnSerialise(node, manager);
        foreach (var c in GetConnectors())
        {
            // Each connector becomes a child element named after its runtime type, for example
            // HDMI4KInputConnector, and writes its own data into that element.
            var el = new XElement(c.GetType().Name);
            node.Add(el);
            c.OnSerialise(el, manager);
        }
    }
}
