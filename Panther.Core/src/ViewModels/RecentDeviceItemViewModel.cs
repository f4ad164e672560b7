/*
 * Gives recent devices the same pin and remove behaviour. A pin change re-sorts the stored recent
 * devices and saves the settings, and removal is published as a message carrying the item.
 */
using Panther.Core.Extensions;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
  public class RecentDeviceItemViewModel : RecentItemViewModel
  {
    public override void RemoveItem() => Messenger.Publish(new RecentDeviceRemovedMessage(this, RecentItem));

    protected override void OnIsPinnedChanged()
    {
      Application.ApplicationSettings.RecentDevices.Sort();
      Application.Save();
    }
  }

  public class RecentDeviceRemovedMessage : MvvmCross.Plugin.Messenger.MvxMessage
  {
    public IRecentItem RecentDevice { get; set; }

    public RecentDeviceRemovedMessage(object sender, IRecentItem recentDevice) : base(sender) => RecentDevice = recentDevice;
  }

}
