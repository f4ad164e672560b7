/*
 * Holds the item shown in the dashboard properties pane and whether the pane is open. Start
 * subscribes on the main thread to settings requests and region exchanges, and OnDisposeManaged
 * removes both subscriptions. A settings request sets the selection, wrapping placeable items in
 * an editor item view model, and may open the pane. Usage is reported with the underlying item
 * rather than the wrapper.
 */
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels.Dashboard
{
  public class MWPPropertiesViewModel : BaseViewModel
  {
    /// <summary>
    /// Holds either an EditorItemViewModel wrapping a placeable item or the raw item from the
    /// request.
    /// </summary>
    object _selectedVideoSource;
    public object SelectedVideoSource
    {
      get { return _selectedVideoSource; }
      set
      {
        _selectedVideoSource = value;
        RaisePropertyChanged(nameof(SelectedVideoSource));
      }
    }

    bool _showPropertiesPane;
    public bool ShowPropertiesPane
    {
      get { return _showPropertiesPane; }
      set
      {
        // Reports usage before storing the value; every set raises the change, even when the value
        // is unchanged.
        UsageReporting.ReportUsage("MWP_Dashboard_Properties_ShowPropertiesPane", $"{(SelectedVideoSource is EditorItemViewModel ? (SelectedVideoSource as EditorItemViewModel)?.Item : SelectedVideoSource)} {value}");
        _showPropertiesPane = value;
        RaisePropertyChanged(nameof(ShowPropertiesPane));
      }
    }

    MvxSubscriptionToken _showSettingsMessageToken;
    MvxSubscriptionToken _regionExchangedMessageToken;

    public override void Start()
    {
      _showSettingsMessageToken = Messenger.SubscribeOnMainThread<RequestShowSettingsMessage>(RequestShowSettings);
      _regionExchangedMessageToken = Messenger.SubscribeOnMainThread<Devices.Events.RegionExchangedMessage>(RegionExchangedChanged);
    }
    protected override void OnDisposeManaged()
    {
      Messenger.Unsubscribe<RequestShowSettingsMessage>(_showSettingsMessageToken);
      Messenger.Unsubscribe<Devices.Events.RegionExchangedMessage>(_regionExchangedMessageToken);
    }

    private void RequestShowSettings(RequestShowSettingsMessage obj)
    {
      var item = obj.Item is IPlaceableItem
        ? ObjectCreator.CreateAndStart<EditorItemViewModel>(new { obj.Item })
        : obj.Item;
      UsageReporting.ReportUsage("MWP_Dashboard_Properties_ShowSettings", $"{obj.Item}");
      SelectedVideoSource = item;
      // OR-ing means a request with ShouldExpand false keeps an open pane open, while true opens
      // it. For example, Expand on a region sends false and leaves the pane as it was.
      ShowPropertiesPane |= obj.ShouldExpand;
    }

    private void RegionExchangedChanged(Devices.Events.RegionExchangedMessage obj)
    {
      // Acts only when the selection wraps a Window that is now the new region's video source. The
      // selection is then replaced by an editor item for the video source of the message's Region.
      if (((SelectedVideoSource as EditorItemViewModel)?.Item as Window) is { } window && obj.NewRegion.VideoSource == window)
      {
        SelectedVideoSource = ObjectCreator.CreateAndStart<EditorItemViewModel>(new { Item = obj.Region.VideoSource });
      }
    }

    [WCCommand("HideSettings")]
    public void HideSettings()
    {
      UsageReporting.ReportUsage("MWP_Dashboard_Properties_HideSettings", $"{(SelectedVideoSource is EditorItemViewModel ? (SelectedVideoSource as EditorItemViewModel)?.Item : SelectedVideoSource)}");
      ShowPropertiesPane = false;
    }
  }

  public class RequestShowSettingsMessage : MvxMessage
  {
    /// <summary>
    /// ShouldExpand defaults to true, so a plain request opens the pane.
    /// </summary>
    public RequestShowSettingsMessage(object sender, object item, bool shouldExpand = true) : base(sender)
    {
      Item = item;
      ShouldExpand = shouldExpand;
    }

    public object Item { get; set; }
    public bool ShouldExpand { get; set; }
  }
}
