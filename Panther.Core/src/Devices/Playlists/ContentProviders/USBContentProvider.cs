/*
 * Exposes the USB drive as a file content provider, rooted at a usb0 folder with no parent and an
 * empty path.
 */
using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Providers;

namespace Panther.Core.Devices.Playlists.ContentProviders;

public class USBContentProvider : FileContentProvider
{
    public USBContentProvider()
    {
        Name = "USB Drive";
        ProviderPath = "USB";
        Root = ObjectCreator.Create<FolderItem>(new { parent = (FolderItem)null, name = "usb0", path = "" });
    }
}
