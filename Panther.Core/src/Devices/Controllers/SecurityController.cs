/*
 * Reads the device's security settings, current user and default security settings into
 * Device.Configuration.Security, and writes back only the parts that report changes. A pull reads
 * the main settings and then the defaults. It then calls AcceptChanges, so the values just read
 * are not seen as pending edits. A push checks Security and DefaultSettings separately and sends
 * each with PutObject.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers;

public class SecurityController : PushPullController, ISecurityController
{
    public override int PullOrder => 200;

    public override int PushOrder => 200;

    protected override async Task OnPullAsync()
    {
        await GetAsync();
    }

    protected override Task OnPushAsync()
    {
        // When Security itself reports no changes, PutAsync is not called and the base push runs
        // instead.
        return Device.Configuration.Security.HasChanges() ? PutAsync() : base.OnPushAsync();
    }

    public async Task GetAsync()
    {
        await GetSecurityAsync();
        await GetSecurityDefaultsAsync();
        // This runs after both reads so that HasChanges starts from the state just read on the
        // next push.
        Device.Configuration.Security.AcceptChanges();
    }

    public async Task GetSecurityAsync()
    {
        var message = await MessageProcessor.SendAsync(new ReadMessage {CommandText = "System.Security"},true);
        var element = Device.MakeXElement("Security", message);
        Device.Configuration.Security.Deserialise(element, Device, Device.Configuration);

        var user = await MessageProcessor.SendAsync(new ReadMessage {CommandText = "CurrentUser"},true);
        var userResult = user.GetValue("CurrentUser", false);
        // The greedy pattern takes the text after the last dot, so "A.B.C" yields "C". A reply
        // with no dot at all also fails to match and leaves CurrentUser as it was.
        var match = Regex.Match(userResult, ".*[.](?<VALUE>.*)$");
        // Driver may reply that there is no current user eg CurrentUser ="" 
        if (match.Success)
        {
            Device.Configuration.Security.CurrentUser = match.Groups["VALUE"].Value;
        }
    }

    public async Task GetSecurityDefaultsAsync()
    {
        var message = await MessageProcessor.SendAsync(new ReadMessage {CommandText = "System.Security.Defaults"},true);
        var element = Device.MakeXElement("Defaults", message);
        Device.Configuration.Security.DefaultSettings.Deserialise(element, Device, Device.Configuration);
    }

    public async Task PutAsync()
    {
        // Each part is sent on its own, the main settings before the defaults.
        if (Device.Configuration.Security.HasChanges())
        {
            await Device.PutObject(Device.Configuration.Security, false, true);
        }

        if (Device.Configuration.Security.DefaultSettings.HasChanges())
        {
            await Device.PutObject(Device.Configuration.Security.DefaultSettings, false, true);
        }
    }
}
