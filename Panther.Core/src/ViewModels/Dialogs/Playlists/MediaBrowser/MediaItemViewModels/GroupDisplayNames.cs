/*
 * Holds the display names for the Discovered and Saved media browser groups.
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;

public class GroupDisplayNames
{
	public static String DiscoveredGroupName = "Discovered encoders";
	public static String SavedGroupName = "Saved IP streams";
}
