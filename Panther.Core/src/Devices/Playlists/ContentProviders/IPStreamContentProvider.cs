/*
 * Exposes IP stream media sources to the playlist media browser. Stored streams come from fixed
 * slots in the device configuration, while Encoder100 units and EZTV channels come from discovery
 * services. Create must be called first, because it sets the device context, services,
 * configuration and channel that the other methods read, and it initialises both services. Editing
 * a stored stream changes a configuration slot, then pushes the resources to the device state and
 * saves them. Each model object is wrapped in a ModelItemWrapper before ObjectCreator builds the
 * browser item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Panther.Core.Contexts;
using Panther.Core.Model;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Providers;
using Panther.Core.Services;

namespace Panther.Core.Devices.Playlists.ContentProviders;

public class IPStreamContentProvider : ContentProviderBase
{
    /// <summary>
    /// Set only by Create and null until then, so UpdateAndSave throws if Create has not run.
    /// </summary>
    private DeviceContext _deviceContext = null!;

    public IPStreamContentProvider()
    {
        Name = "IP Streams";
    }

    public void Create(DeviceContext deviceContext, Media4KInputConnector channel, IEncoder100Service encoder100Service, DeviceConfiguration configuration, IEztvServerService eztvServerService)
    {
        _deviceContext = deviceContext;
        Encoder100Service = encoder100Service;
        Encoder100Service.Initialise();

        EztvServerService = eztvServerService;
        EztvServerService.Initialise();

        Configuration = configuration;
        Channel = channel;
    }

    /// <summary>
    /// The setter is public but reads are private, so a caller can swap in a service without the
    /// Initialise call that Create makes.
    /// </summary>
    public IEncoder100Service Encoder100Service { private get; set; } = null!;
    public IEztvServerService EztvServerService { private get; set; } = null!;

    /// <summary>
    /// A slot with a blank name counts as free and is skipped, so only occupied slots are returned.
    /// Nothing is awaited here; being async lets callers use await foreach.
    /// </summary>
    public async IAsyncEnumerable<IPStreamItem> GetStoredIPStreams()
    {
        foreach (var item in Configuration.Resources.IPStreams)
        {
            if (string.IsNullOrWhiteSpace(item.Name)) continue;
            yield return FactoryCreate<IPStreamItem>(item);
        }
    }
    public async IAsyncEnumerable<Encoder100Item> GetDiscoveredEncoder100s()
    {
        foreach (var item in Encoder100Service.AllEncoders)
        {
            if (item == null) continue;
            yield return FactoryCreate(item);
        }
    }

    public async IAsyncEnumerable<EztvChannelItem> GetDiscoveredEztvChannels()
    {
        foreach (var item in EztvServerService.AllEztvChannels)
        {
            if (item == null) continue;
            yield return FactoryCreate<EztvChannelItem>(item);
        }
    }

    public async Task<IPStreamItem> AddNewStoredIPStreamAsync(string name, string url, EncryptionMode encryptionMode = EncryptionMode.None, string key = "")
    {
        // Reuses the first slot with a blank name. The configuration fixes the number of slots, so
        // once every slot is named this throws instead of growing the list.
        var storedItem = Configuration.Resources.IPStreams.FirstOrDefault(i => string.IsNullOrWhiteSpace(i.Name))
            ?? throw new InvalidOperationException($"There is no more space to store new IP Streams!");

        // The URL is parsed before any slot field is written, so a malformed URL throws
        // UriFormatException and leaves the slot untouched.
        var uri = new Uri(url);
        storedItem.Name = name;
        storedItem.URL = uri;
        storedItem.EncryptionMode = encryptionMode;
        storedItem.Key = key;
        
        await UpdateAndSave();

        return FactoryCreate<IPStreamItem>(storedItem);
    }

    public Encoder100Item AddNewDisoveredEncoder100Async(Encoder100 encoder)
    {
        return FactoryCreate(encoder);
    }
    public EztvChannelItem AddNewDisoveredEztvChannelAsync(EztvChannel ipStream)
    {
        return FactoryCreate<EztvChannelItem>(ipStream);
    }

    /// <summary>
    /// The argument is not read; this only pushes and saves whatever the configuration slots hold
    /// now.
    /// </summary>
    public async Task UpdateStoredIPStreamAsync(IPStreamItem itemToUpdate)
    {
        await UpdateAndSave();
    }

    public async Task RemoveStoredIPStreamAsync(IPStreamItem itemToRemove)
    {
        itemToRemove.Clear();
        await UpdateAndSave();
    }

    public async Task RemoveAllStoredIPStreamsAsync()
    {
        // Every occupied slot is cleared first, and the resources are then saved once rather than
        // once per item.
        await foreach (var item in GetStoredIPStreams())
        {
            item.Clear();
        }
        await UpdateAndSave();
    }

    private async Task UpdateAndSave()
    {
        // The device state's resources are updated before saving, so the save includes the changed
        // stream list.
        await _deviceContext.State.UpdateResourcesIPStreamsAsync();
        await _deviceContext.State.SaveResourcesAsync();
    }

    /// <summary>
    /// EztvChannel items also go through this overload, so EztvChannel must be an IPStream for the
    /// code to compile.
    /// </summary>
    private static T FactoryCreate<T>(IPStream ms) where T : MediaBrowserItem
    {
        var result = ObjectCreator.Create<T>(new ModelItemWrapper<IPStream>(ms));
        return result;
    }
    private static Encoder100Item FactoryCreate(Encoder100 ms)
    {
        var result = ObjectCreator.Create<Encoder100Item>(new ModelItemWrapper<Encoder100>(ms));
        return result;
    }
}
