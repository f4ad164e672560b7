/*
 * Configures a file provider for the internal drive, naming it and giving it a parentless root
 * folder whose empty path starts every directory listing.
 */
using Panther.Core.Providers;
using Panther.Core.Model.Playlists.MediaBrowser;

namespace Panther.Core.Devices.Playlists.ContentProviders
{
    public class InternalContentProvider : FileContentProvider
    {
        public InternalContentProvider()
        {
            Name = "Internal Drive";
            // The inherited LoadItems sends this value with every directory listing request.
            ProviderPath = "Local";
            Root = ObjectCreator.Create<FolderItem>(new
            {
                Parent = (FolderItem)null,
                Name = "usr0",
                Path = "",
            });
        }
    }
}
