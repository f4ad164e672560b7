/*
 * Shows a discovered channel item in the media browser, placing it in the Discovered group under
 * that group's display name.
 */
using Panther.Core.Model.Playlists.MediaBrowser;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels
{
    public class EztvChannelMediaBrowserItemViewModel : MediaBrowserItemViewModelBase<EztvChannelItem>
    {
        public override GroupNamesEnum Group => GroupNamesEnum.Discovered;

        public override string GroupName => GroupDisplayNames.DiscoveredGroupName;
    }
}
