/*
 * Builds a new device configuration in two phases of virtual hooks that derived factories
 * override. Create makes the DeviceConfiguration and sets its basic settings. It then adds fonts,
 * slots, canvases with layouts, windows, storyboards, IP streams, playlists, the front panel, one
 * TPG and labels. Complete then adds resolutions and sets a default resolution on every video
 * input and TPG. Every hook works on the shared Configuration property, so OnCreate must run
 * first. The counts that later hooks read come from SystemSettings, which OnConfigure may change.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Panther.Core.Devices;
using Panther.Core.Devices.Metadata;
using Panther.Core.Extensions;
using Panther.Core.Messaging;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Resolution = Panther.Core.Model.Resolution;

namespace Panther.Core.Configurations;

public class BaseConfigurationFactory : IConfigurationFactory
{
    /// <summary>
    /// Resolutions are not made here, so the returned configuration has none until Complete runs.
    /// </summary>
    public virtual IConfiguration Create()
    {
        // Create it
        OnCreate();

        // Configure what we have so far
        OnConfigure();

        // Create the sub components
        OnCreateFonts();
        // Slots, canvases, storyboards, streams and playlists are sized from settings, so they
        // must come after OnConfigure.
        OnCreateSlots();

        OnCreateLayoutsAndCanvases();

        OnCreateWindows();

        OnCreateStoryboards();
        OnCreateIPStreams();

        OnCreatePlaylists();

        // Create the front panel of the device
        OnCreateFrontPanel();

        OnCreateTPG();

        OnCreateLabels();

        return Configuration;
    }

    /// <summary>
    /// Runs both phases back to back; a caller using Create alone can adjust Configuration before
    /// calling Complete.
    /// </summary>
    public IConfiguration CreateAndComplete()
    {
        Create();
        Complete();
        return Configuration;
    }

    /// <summary>
    /// Overrides must assign Configuration, since every later hook dereferences it.
    /// </summary>
    protected virtual void OnCreate()
    {
        Configuration = ObjectCreator.Create<DeviceConfiguration>();
    }

    /// <summary>
    /// Resolutions are built first, then inputs and TPGs get their defaults, then the OnComplete
    /// hook, which is empty here.
    /// </summary>
    public void Complete()
    {
        OnCreateResolutions();
        OnUpdateInputResolutions();
        OnUpdateTPGResolutions();
        OnComplete();
    }

    protected virtual void OnUpdateInputResolutions()
    {
        foreach (var input in Configuration.AllVideoInputs)
        {
            input.SetDefaultResolution();
        }
    }

    protected virtual void OnUpdateTPGResolutions()
    {
        foreach (var tpg in Configuration.Resources.TPGs)
        {
            tpg.SetDefaultResolution();
        }
    }

    protected virtual void OnComplete()
    {
    }

    /// <summary>
    /// Shared target of every hook; OnCreate replaces it on each Create call.
    /// </summary>
    public DeviceConfiguration Configuration { get; set; }

    /// <summary>
    /// The VPS factories override this without calling base, so this name is not set for their
    /// configurations.
    /// </summary>
    protected virtual void OnConfigure()
    {
        Configuration.Name = "NewConfiguration";
    }

    /// <summary>
    /// Standard resolutions are loaded first, then the custom entries numbered from 1000 are added.
    /// </summary>
    protected virtual void OnCreateResolutions()
    {
        CreateResolutionsFromEmbeddedResource("Resolutions Default Master.xml");
        CreateCustomResolutions();
    }

    /// <summary>
    /// Any failure while reading or parsing the resource falls back to two fixed resolutions, both
    /// standard (not custom: numbered below 1000).
    /// </summary>
    protected void CreateResolutionsFromEmbeddedResource(string resourceName)
    {
        // Add all the default resolutions read from configuration resolution file
        try
        {
            // The resource is parsed as XML, and its root goes to Resources.Deserialise with a
            // serializer that carries a VPMetaDataManager, plus this factory.
            using (var stream = ResourcesExtensions.GetFromEmbeddedResource(resourceName))
            {
                var serializer = ObjectCreator.Create<DeviceConfigurationSerializer>();
                serializer.MetaDataManager = new VPMetaDataManager();
                                    var doc = XDocument.Load(stream);
                Configuration.Resources.Deserialise(doc.Root, serializer, this);
            }
        }
        catch
        {
            // Gak, some problem loading the file. Just add a couple of hard-coded ones.
            Configuration.Resources.Resolutions.Add(Configuration.ModelBuilder.Create<Resolution>(new
            {
                configuration = Configuration, number = 5, name = "1920x1080p60", aspectRatio = "16:9",
                pixelClock = 148500000, scanType = ScanType.p, hActive = 1920, hFrontPorch = 88, hSyncPulse = 44,
                hBackPorch = 148,
                vActive = 1080, vFrontPorch = 4, vSyncPulse = 5, vBackPorch = 36, hSyncPolarity = SyncPolarity.P,
                vSyncPolarity = SyncPolarity.P, ceaId = 16, origin = "pelbeTo"
            }));
            Configuration.Resources.Resolutions.Add(Configuration.ModelBuilder.Create<Resolution>(new
            {
                configuration = Configuration, number = 30, name = "1280x768p60cvt", aspectRatio = "5:3",
                pixelClock = 79500000, scanType = ScanType.p, hActive = 1280, hFrontPorch = 64, hSyncPulse = 128,
                hBackPorch = 192, vActive = 768, vFrontPorch = 3, vSyncPulse = 7, vBackPorch = 36,
                hSyncPolarity = SyncPolarity.N, vSyncPolarity = SyncPolarity.N, ceaId = 0, origin = "pelbeTo"
            }));
        }
    }

    protected void CreateCustomResolutions()
    {
        // With MaxCustomResolutions 3 this adds numbers 1000, 1001 and 1002, named Empty1000 to
        // Empty1002; with 0 it adds none.
        for (int i = 0; i < Configuration.SystemSettings.MaxCustomResolutions; i++)
        {
            int id = 1000 + i;
            Configuration.Resources.Resolutions.Add(Configuration.ModelBuilder.Create<Resolution>(new
            {
                configuration = Configuration, number = id, name = "Empty" + id
            }));
        }
    }


    protected virtual void OnCreateFonts()
    {
        Configuration.Resources.Fonts.Add(Configuration.ModelBuilder.Create<Font>(new { name = "OpenSans-Regular" }));
    }

    protected virtual void OnCreateSlots()
    {
        // Slots are numbered from 1 to NumberOfSlots and each starts with a NoCard; with 0 slots
        // the list stays empty.
        for (int no = 1; no <= Configuration.NumberOfSlots; no++)
        {
            Slot slot = Configuration.ModelBuilder.Create<Slot>(new { configuration = Configuration, number = no, card = new NoCard() });
            Configuration.Slots.Add(slot);
        }
    }

    protected virtual void OnCreateLayoutsAndCanvases()
    {
        // Each number gets one canvas and one layout, and the layout is linked into that canvas's
        // LayoutList; MaxLayouts is not read here. With MaxCanvases 4, canvases 1 to 4 pair with
        // layouts 1 to 4.
        for (int no = 1; no <= Configuration.SystemSettings.MaxCanvases; no++)
        {
            var canvas = Configuration.ModelBuilder.Create<Canvas>(new { configuration = Configuration, number = no });
            var layout = Configuration.ModelBuilder.Create<Layout>(new { configuration = Configuration, number = no });
            Configuration.Canvases.Add(canvas);
            Configuration.Layouts.Add(layout);
            canvas.LayoutList.Add(layout);
        }
    }

    protected virtual void OnCreateWindows()
    {
        Configuration.UpdateWindows();
    }

    protected virtual void OnCreateStoryboards()
    {
        // Storyboards are keyed by id rather than number, and Completed is called on each before
        // it joins the list.
        for (int no = 1; no <= Configuration.SystemSettings.MaxStoryboards; no++)
        {
            var storyboard = Configuration.ModelBuilder.Create<Storyboard>(new { configuration = Configuration, id = no });
                storyboard.Completed();
            Configuration.Storyboards.Add(storyboard);
        }
    }

    protected virtual void OnCreateIPStreams()
    {
        for (int no = 1; no <= Configuration.SystemSettings.MaxIPStreams; no++)
        {
            var stream = Configuration.ModelBuilder.Create<IPStream>(new { configuration = Configuration, number = no });
            Configuration.Resources.IPStreams.Add(stream);
        }
    }

    protected virtual void OnCreatePlaylists()
    {
        // Like IP streams, playlists are numbered from 1 to their maximum; a maximum of 0 creates
        // none.
        for (int no = 1; no <= Configuration.SystemSettings.MaxPlaylists; no++)
        {
            var playlist = Configuration.ModelBuilder.Create<Playlist>(new { configuration = Configuration, number = no });
            Configuration.Resources.Playlists.Add(playlist);
        }
    }

    /// <summary>
    /// Empty hook for derived factories that build a front panel.
    /// </summary>
    protected virtual void OnCreateFrontPanel()
    {
    }

    protected virtual void OnCreateTPG()
    {
        // Exactly one TPG, numbered 1, is created by default.
        var tpg = Configuration.ModelBuilder.Create<TPG>(new { configuration = Configuration, number = 1 });
        Configuration.Resources.TPGs.Add(tpg);
    }

    protected virtual void OnCreateLabels()
    {
        Configuration.UpdateLabels();
    }
}
