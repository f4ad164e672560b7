/*
 * Messenger payload naming a synchronized group to delete; the provider view model handles it only
 * while navigated to.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model.Playlists.MediaBrowser;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels {
  public class SyncGroupRemoveMessage : MvxMessage {
    public SynchronisedGroupItem Item { get; protected set; }

    public SyncGroupRemoveMessage(object sender, SynchronisedGroupItem item)
      : base(sender) {
      this.Item = item;
    }
  }
}
