/*
 * Models a media playback input card with two connectors, Ethernet and DHCP settings, and internal
 * storage. The constructor seeds card type, status and operating mode, and builds an ordered list
 * of resolution names that is used both to accept resolutions and to sort them. Create must then
 * attach the configuration and slot and build the children. Serialisation writes a Networking
 * node, with DHCP nested inside it, and a Storage node before the base content, and
 * deserialisation reads them back after the base content. OnClosed drops the children.
 */
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Model.Storage;
using Panther.Core.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Panther.Core.Model;

[CardType(CardTypeID)]
public class Media4KInputCard : InputCard,IMediaStorage, IVPS10SupportCard
{
    /// <summary>
    /// Set by Create and cleared by OnClosed; the serialisation methods dereference it, so they
    /// only work between those two calls.
    /// </summary>
    public AvipEthernetSettings AvipEthernetSettings { get; set; }

    public const string CardTypeID = "MEDIA_4K IN";
    public override string ProductIDCode => "7";
    public override string PartDescription => "Streaming media and playback Input, 128GB internal storage";
    /// <summary>
    /// Builds a new array on each read, holding only ColourSampling.s444_8.
    /// </summary>
    public override ColourSampling[] SupportedColourSampling => new ColourSampling[] { ColourSampling.s444_8 };

    /// <summary>
    /// This is a list rather than a set because each name's position is its sort rank in
    /// Resolutions; Contains and IndexOf scan it linearly.
    /// </summary>
    private readonly List<string> _validResolutions = new List<string>();
    public Media4KInputCard()
    {
        IncludeNullInResolutions = false;
        SetValue(CardTypeID, nameof(CardType), force: true);
        SetValue(ModuleStatus.READY, nameof(Status), force: true);
        SetValue(MediaInputCardOperatingMode.Standard, nameof(OperatingMode), force: true);
        CreateSupportedResolutionList();
    }

    /// <summary>
    /// Each call adds two more connectors, so it is meant to run once per card. The card is passed
    /// to the builder for the settings and storage.
    /// </summary>
    public void Create(DeviceConfiguration configuration, Slot slot)
    {
        this.Configuration = configuration;
        this.Slot = slot;

        // The card is handed to the builder, so each child knows its card from the moment it is
        // created.
        AvipEthernetSettings = Configuration.ModelBuilder.Create<AvipEthernetSettings>(new { card = this });
        Storage = Configuration.ModelBuilder.Create<MediaStorage>(new { OwnerCard = this });

        // Exactly two connectors are added, and IsPlaying relies on each being a
        // Media4KInputConnector.
        InputConnectors.Add(Configuration.ModelBuilder.Create<Media4KInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<Media4KInputConnector>(new { Configuration }));
    }

    /// <summary>
    /// Releases the settings and storage before the base class closes; OnSerialise and
    /// OnDeserialise must not run after this, since both dereference them.
    /// </summary>
    protected override void OnClosed()
    {
        AvipEthernetSettings = null;
        Storage = null;
        base.OnClosed();
    }

    public override string StatusMessage
    {
        get
        {
            // Starts from the base message and replaces it only for the transitional and failure
            // states listed below; READY and any other status keep the base text.
            var st = base.StatusMessage;
            switch (Status)
            {
                // SHUTDOWN has no case body of its own and falls through to BOOTING, so it shows
                // the booting text.
                case ModuleStatus.SHUTDOWN:                   
                case ModuleStatus.BOOTING:
                    st = LocalStrings.Module_Status_Booting;
                    break;
                case ModuleStatus.UPDATING:
                    st = LocalStrings.Module_Status_Updating;
                    break;
                case ModuleStatus.BOOTFAILED:
                    st = LocalStrings.Module_Status_BootFailed;
                    break;
                case ModuleStatus.UPDATEFAILED:
                    st = LocalStrings.Module_Status_UpdateFailed;
                    break;
                case ModuleStatus.SYNCING:
                    st = LocalStrings.Module_Status_Syncing;
                    break;
                case ModuleStatus.READY:
                default:
                    break;
            }
            return st;
        }
    }
    /// <summary>
    /// Returns true at the first connector whose active queue is not Idle. It returns false when
    /// every queue is Idle or there are no connectors.
    /// </summary>
    public bool IsPlaying
    {
        get
        {
            foreach (var cn in InputConnectors)
            {
                if ((cn as Media4KInputConnector).ActiveQueue.Status != Playlists.PlayerStatus.Idle)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Adds the Networking node to the card node and a DHCP node inside it, each named with its
    /// parent's prefix. Ethernet settings are written into Networking itself and DHCP settings into
    /// the nested node. The Storage node follows, and only then does the base class add its
    /// content.
    /// </summary>
    public override void OnSerialise(XElement node, ISerializeManager manager)
    {
        //serialise properties
        var networking = new XElement(node.PrefixWithParentNodeName("Networking"));
        node.Add(networking);
        var dhcp = new XElement(networking.PrefixWithParentNodeName("DHCP"));
        networking.Add(dhcp);

        AvipEthernetSettings.Serialise(networking, manager);
        AvipEthernetSettings.AvipDhcpSettings.Serialise(dhcp, manager);

        var storageNode = new XElement(node.PrefixWithParentNodeName("Storage"));
        node.Add(storageNode);
        Storage.Serialise(storageNode, manager);

        base.OnSerialise(node, manager);
    }

    /// <summary>
    /// Reads the base content first, the reverse of OnSerialise. Ethernet and DHCP settings are
    /// read only when both the Networking node and its DHCP child exist. Storage is read only when
    /// a Networking node exists as well, although it sits beside Networking under the card node.
    /// </summary>
    public override void OnDeserialise(XElement node, ISerializeManager manager, params object[] parameters)
    {
        base.OnDeserialise(node, manager, parameters);

        var networking = node.Element(node.PrefixWithParentNodeName("Networking"));
        if (networking != null)
        {
            var dhcp = networking.Element(networking.PrefixWithParentNodeName("DHCP"));
            if (dhcp != null)
            {
                AvipEthernetSettings.Deserialise(networking, manager);
                AvipEthernetSettings.AvipDhcpSettings.Deserialise(dhcp, manager);
            }
            // Looked up under the card node, not Networking, matching where OnSerialise placed it.
            var storageNode = node.Element(node.PrefixWithParentNodeName("Storage"));
            if (storageNode != null)
            {
                Storage.Deserialise(storageNode, manager);
            }
        }
    }

    public Panther.Core.Model.Storage.MediaStorage Storage { get; set; }

    /// <summary>
    /// Writes go through SetValueNoTrackUndo, unlike the plain SetValue used by the audio and card
    /// properties.
    /// </summary>
    public MediaInputCardOperatingMode OperatingMode
    {
        get
        {
            return (MediaInputCardOperatingMode)GetValue(nameof(OperatingMode));
        }
        set
        {
            SetValueNoTrackUndo(value, nameof(OperatingMode));
        }
    }

    /// <summary>
    /// An exact, case-sensitive match against the list; a custom resolution passes if its name
    /// matches an entry.
    /// </summary>
    public override bool IsSupportedResolution(Resolution r)
    {
        return _validResolutions.Contains(r.Name);
    }

    /// <summary>
    /// Sorts the base list by each name's position in the list. For example, 1920x1080p60 (index 0)
    /// comes before 4096x2160p30 (index 1). A name not in the list gets IndexOf -1 and so sorts
    /// first, and OrderBy is stable, so tied names keep their base order.
    /// </summary>
    public override IEnumerable<Resolution> Resolutions => base.Resolutions.OrderBy(r => _validResolutions.IndexOf(r.Name));

    /// <summary>
    /// The order of these Add calls is the order Resolutions returns, so inserting a name moves
    /// every name after it down one place.
    /// </summary>
    private void CreateSupportedResolutionList()
    {
        // Added ahead of the 4096 and 3840 entries, so it heads the sorted list.
        _validResolutions.Add("1920x1080p60");

        _validResolutions.Add("4096x2160p30");
        _validResolutions.Add("4096x2160p29.97");
        _validResolutions.Add("4096x2160p25");
        _validResolutions.Add("4096x2160p24");
        _validResolutions.Add("4096x2160p23.98");

        _validResolutions.Add("3840x2160p30");
        _validResolutions.Add("3840x2160p29.97");
        _validResolutions.Add("3840x2160p25");
        _validResolutions.Add("3840x2160p24");
        _validResolutions.Add("3840x2160p23.98");

        _validResolutions.Add("1920x1200p60cvt-rb");

        _validResolutions.Add("1920x1080p59.94");
        _validResolutions.Add("1920x1080i60");
        _validResolutions.Add("1920x1080i59.94");
        _validResolutions.Add("1920x1080p50");
        _validResolutions.Add("1920x1080i50");
        _validResolutions.Add("1920x1080p30");
        _validResolutions.Add("1920x1080p29.97");
        _validResolutions.Add("1920x1080p25");
        _validResolutions.Add("1920x1080p24");
        _validResolutions.Add("1920x1080p23.98");

        _validResolutions.Add("1600x1200p60");

        _validResolutions.Add("1680x1050p60cvt");

        _validResolutions.Add("1400x1050p75cvt");
        _validResolutions.Add("1400x1050p60cvt");

        _validResolutions.Add("1280x1024p85");
        _validResolutions.Add("1280x1024p75");
        _validResolutions.Add("1280x1024p60");

        _validResolutions.Add("1440x900p85cvt");
        _validResolutions.Add("1440x900p75cvt");
        _validResolutions.Add("1440x900p60cvt");

        _validResolutions.Add("1280x960p85");
        _validResolutions.Add("1280x960p60");
                
        _validResolutions.Add("1360x768p60");

        _validResolutions.Add("1280x800p85cvt");
        _validResolutions.Add("1280x800p75cvt");
        _validResolutions.Add("1280x800p60cvt");

        _validResolutions.Add("1152x864p75");

        _validResolutions.Add("1280x768p85cvt");
        _validResolutions.Add("1280x768p75cvt");
        _validResolutions.Add("1280x768p60cvt");

        _validResolutions.Add("1280x720p60");
        _validResolutions.Add("1280x720p59.94");
        _validResolutions.Add("1280x720p50");
        _validResolutions.Add("1280x720p30");
        _validResolutions.Add("1280x720p29.97");
        _validResolutions.Add("1280x720p25");
        _validResolutions.Add("1280x720p24");
        _validResolutions.Add("1280x720p23.98");

        _validResolutions.Add("1024x768p85");
        _validResolutions.Add("1024x768p75");
        _validResolutions.Add("1024x768p70");
        _validResolutions.Add("1024x768p60");

        _validResolutions.Add("800x600p85");
        _validResolutions.Add("800x600p75");
        _validResolutions.Add("800x600p72");
        _validResolutions.Add("800x600p60");
        _validResolutions.Add("800x600p56");

        _validResolutions.Add("720x576p50");
        _validResolutions.Add("720x576i50");
        _validResolutions.Add("720x480p59.94");
        _validResolutions.Add("720x480i59.94");

        _validResolutions.Add("640x480p85");
        _validResolutions.Add("640x480p75");
        _validResolutions.Add("640x480p72");
        _validResolutions.Add("640x480p60");
            
    }
}
