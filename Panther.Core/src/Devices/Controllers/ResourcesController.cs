/*
 * Reads the device's resolution and still image lists into Device.Configuration.Resources, and
 * writes custom resolutions back. A pull rebuilds the resolution list first. It sends a per-entry
 * request only for list lines marked with DeviceModel.MoreData. It then rebuilds the still image
 * list from a CSV listing. A push sends only resolutions flagged IsCustom, one at a time in list
 * order.
 */
using System.Threading.Tasks;
using System.Xml.Linq;
using Panther.Core.Extensions;
using Panther.Core.Labels.Model;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers;

public class ResourcesController : PushPullController, IResourcesController
{
    public override int PullOrder => 400;
    public override int PushOrder => 400;
    
    protected override async Task OnPullAsync()
    {
        await GetAsync();
        await ListImages();
    }

    protected override async Task OnPushAsync()
    {
        await PutAsync();
    }

    public async Task GetAsync()
    {
        // The list is emptied before the request is sent, so if SendAsync throws, the list stays
        // empty rather than keeping the earlier entries.
        Device.Configuration.Resources.Resolutions.Clear();
        var message = await MessageProcessor.SendAsync(new ReadMessage {CommandText = "Resolutions"}, true);
        foreach (string line in message.Response)
        {
            // Reply lines that give no item number under "Resolution" are ignored, and the list
            // keeps the order of the reply lines.
            if (Device.TryGetItemNumber(line, "Resolution",out int number))
            {
                Resolution resolution = await GetAsync(number, line.Contains(DeviceModel.MoreData));
                Device.Configuration.Resources.Resolutions.Add(resolution);
            }
        }
    }

    public async Task<Resolution> GetAsync(int number, bool fullRead)
    {
        var model = ModelBuilder.Create<Resolution>();
        // Events stay off while Number, Configuration and the deserialised values are set, and are
        // switched back on only after Deserialise returns.
        model.RaiseEvents = false;
        model.Number = number;
        model.Configuration = Device.Configuration;
        XElement element;
        if (fullRead)
        {
            // A full read formats Resolution.NameFormat with the number and builds the
            // "Resolution" element from the device's reply.
            var message = await MessageProcessor.SendAsync(new ReadMessage {CommandText = string.Format(Resolution.NameFormat, number)},true);
            element = Device.MakeXElement("Resolution", message);
            
        }
        else
        {
            // Without a full read no request is sent, and the element comes from LazyLoad, which
            // must carry a Name attribute for the next step. For numbers of 1000 or more, that
            // name is replaced, so 1002 becomes "Empty1002".
            element = model.LazyLoad(Device);
            if (number >= 1000)
            {
                element.Attribute("Name").Value = $"Empty{number}";
            }
        }
        model.Deserialise(element, Device, Device.Configuration);
        model.RaiseEvents = true;
        return model;
    }

    public async Task PutAsync()
    {
        // Resolutions not flagged IsCustom are never sent, and each put is awaited before the next
        // starts.
        foreach (var resolution in Device.Configuration.Resources.Resolutions)
        {
            if (resolution.IsCustom)
            {
                await PutAsync(resolution);
            }
        }
    }

    public Task PutAsync(Resolution item)
    {
        return Device.PutObject(item, false, true);
    }

    public async Task Save()
    {
        // Only the save command is sent; its reply is not examined.
        var messages = await MessageProcessor.SendAsync(new CommandMessage { CommandText = "System.SaveResources()" }, true);
    }

    public async Task ListImages()
    {
        var message = await MessageProcessor.SendAsync(new CommandMessage { CommandText = "Resources.Images.List()" }, true);
        // Unlike resolutions, the image list is cleared only after the listing reply has arrived.
        Device.Configuration.Resources.StillImages.Clear();
        foreach (var line in message.Response)
        {
            try
            {
                // The first field, with its quotes trimmed, becomes the ImagePath. A line is added
                // only if it has at least three fields and the second and third parse as integers.
                // Otherwise the exception is swallowed and the line is skipped. For example,
                // "a.png",1,0 adds ImagePath a.png.
                var values = line.SplitCSV();
                string name = values[0].Trim('"');
                int imageExistsFlag = int.Parse(values[1]);
                int imageSrcExistsFlag = int.Parse(values[2]);
                Device.Configuration.Resources.StillImages.Add(ModelBuilder.Create<StillImage>(new { ImagePath = name }));
            }
            catch
            {

            }
        }
    }

    public async Task RemoveAllUserImages()
    {
        // The command removes images on the device only; StillImages is not changed here.
        var message = await MessageProcessor.SendAsync(new CommandMessage { CommandText = "Resources.Images.RemoveAll()" }, true);
    }
}
