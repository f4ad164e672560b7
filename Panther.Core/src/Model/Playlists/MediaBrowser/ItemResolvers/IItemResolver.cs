/*
 * Builds a MediaBrowserItem from one text line, its parent folder and a card; ID is a get-only
 * int.
 */
namespace Panther.Core.Model.Playlists.MediaBrowser.ItemResolvers
{
    public interface IItemResolver
    {
        int ID { get; }
        MediaBrowserItem Invoke(FolderItem parent, string line, Card card);
    }
}
