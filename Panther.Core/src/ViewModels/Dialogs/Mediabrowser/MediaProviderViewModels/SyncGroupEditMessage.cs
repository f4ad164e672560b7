/*
 * Messenger payload naming a synchronized group to edit; the provider view model renames it only
 * when its path lies under that provider's root.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model.Playlists.MediaBrowser;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels {
  public class SyncGroupEditMessage : MvxMessage {
    public SynchronisedGroupItem Item { get; protected set; }

    public SyncGroupEditMessage(object sender, SynchronisedGroupItem item)
      : base(sender) {
      this.Item = item;
    }
  }
}
