using Panther.Core.Model.Playlists;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser;

/// <summary>
/// Base for media browser item view models; Create must be called before Item is used, since Item
/// is only set there.
/// </summary>
public class MediaBrowserItemViewModelBase<T> : BaseViewModel, IMediaBrowserItemViewModel, IPlaylistDroppableItem where T : MediaBrowserItem
{
	#region Properties

	public T Item { get; private set; }

	MediaBrowserItem IMediaBrowserItemViewModel.Item => Item;

	/// <summary>
	/// Returns the enum marked with the correct
	/// DisplayStringAttribute for the chosen
	/// MediaBrowserItem type.
	/// </summary>
	public virtual GroupNamesEnum Group { get; }

	/// <summary>
	/// Returns the Value from the DisplayStringAttribute
	/// of the supplied Enum.
	/// Can be used to access such information in xaml.
	/// </summary>
	public virtual string GroupName { get; }

	/// <summary>
	/// Raw enum member names, not the display strings exposed by GroupName.
	/// </summary>
	public List<string> GroupNames => Enum.GetNames(typeof(GroupNamesEnum)).ToList();

	public bool ShowCopyToInternal { get; set; } = true;
	public bool ShowCopyItemToClipboard { get; set; } = true;
	public bool ShowCutItemToClipboard { get; set; } = true;
	public bool ShowRenameItem { get; set; } = true;
	public bool ShowDeleteItem { get; set; } = true;
	public bool CanAddToLists { get; set; } = true;

	#endregion

	#region Public methods

	/// <summary>
	/// Item is assigned before OnCreate so overrides can rely on it being set.
	/// </summary>
	public void Create(T item)
	{
		Item = item;
		OnCreate();
	}

	#endregion

	#region Private and protected methods

	protected virtual void OnCreate()
	{
	}

	#endregion
}
