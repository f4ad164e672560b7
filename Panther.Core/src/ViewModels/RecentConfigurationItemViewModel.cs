/*
 * Defines a base view model for recent-list entries and a configuration entry built on it. Setting
 * IsPinned writes through to the IRecentItem, then a subclass hook runs, here re-sorting the
 * stored recent files and saving. RemoveItem only publishes a message that carries the item, so
 * subscribers do the actual removal.
 */
using Panther.Core.Extensions;
using Panther.Core.Model;
using System.Text.RegularExpressions;

namespace Panther.Core.ViewModels
{
  public class RecentConfigurationItemViewModel : RecentItemViewModel
  {
    public override void RemoveItem() => Messenger.Publish(new RecentConfigurationRemovedMessage(this, RecentItem));

    protected override void OnIsPinnedChanged()
    {
      Application.ApplicationSettings.RecentFiles.Sort();
      Application.Save();
    }
  }

  public abstract class RecentItemViewModel : BaseViewModel
  {
    public IRecentItem RecentItem { get; set; }

    public bool IsPinned
    {
      get => RecentItem.IsPinned;
      set
      {
        // The model is updated before the hook runs, so the re-sort and save see the new pin
        // state.
        RecentItem.IsPinned = value;
        OnIsPinnedChanged();
        RaisePropertyChanged();
      }
    }
    public string ProductGroupType
    {
      get
      {
        // The greedy first group makes TYPE everything after the last space. "Alpha Beta Gamma"
        // gives "Gamma", and a name with no space gives an empty string.
        var match = Regex.Match(RecentItem.ModelName, @"^.* (?<TYPE>.*)");
        if (match.Success)
          return match.Groups["TYPE"].Value;

        return "";
      }
    }
    protected abstract void OnIsPinnedChanged();

    [WCCommand]
    public abstract void RemoveItem();
  }

  public class RecentConfigurationRemovedMessage : MvvmCross.Plugin.Messenger.MvxMessage
  {
    public IRecentItem RecentConfiguration { get; set; }

    public RecentConfigurationRemovedMessage(object sender, IRecentItem recentConfiguration) : base(sender) => RecentConfiguration = recentConfiguration;
  }

}
