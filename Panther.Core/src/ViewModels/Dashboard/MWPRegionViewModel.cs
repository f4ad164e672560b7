/*
 * Backs one region on the meeting dashboard. Its position and size come from the region's current
 * window, and it refreshes all bindings when a property change message comes from that region or
 * window. Its commands exchange the region's window with another region through the device state,
 * publish settings requests for the window, and track the expanded and highlighted flags for the
 * UI.
 */
using Panther.Core.Configurations;
using Panther.Core.Extensions;
using Panther.Core.MVVM;
using Panther.Core.Services;
using System;
using System.Linq;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.ViewModels.Dashboard
{
  public class MWPRegionViewModel : BaseViewModel
  {
    public bool IsExpanded
    {
      get { return _isExpanded; }
      set
      {
        _isExpanded = value;
        RaisePropertyChanged(nameof(IsExpanded));
      }
    }
    public bool IsHighlighted
    {
      get { return _isHighlighted; }
      set
      {
        _isHighlighted = value;
        RaisePropertyChanged(nameof(IsHighlighted));
      }
    }
    /// <summary>
    /// Setting Region raises no change notification.
    /// </summary>
    public Region Region
    {
      get { return _region; }
      set { _region = value; }
    }

    public Window VideoSource
    {
      get { return Region.VideoSource; }
      set
      {
        // A null window is ignored, leaving the region unchanged.
        if(value == null)
        {
          return;
        }
        Region.VideoSource = value;
      }
    }

    public MWPRegionViewModel()
    {
      // The token is kept in a field because MvvmCross subscriptions last only while their token
      // is referenced.
      _propertyChangedMessageToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<PropertyChangedMessage>(DoPropertyChangedMessage);
    }

    private void DoPropertyChangedMessage(PropertyChangedMessage obj)
    {
      // Messages from any other object are ignored.
      if(obj.Sender != Region && obj.Sender != Region.VideoSource)
      {
        return;
      }
      RaiseAllPropertiesChanged();
    }
    public CanvasWindowCollection WindowList => ConfigurationService.Configuration.SelectionState.SelectedCanvas.WindowList;

    [WCCommand("SelectVideoSource")]
    public void SelectVideoSource(object commandParameter)
    {
      // The parameter is the target window number as text. For example, "3" exchanges this region
      // with the region currently showing window 3. int.Parse throws on non-numeric text, and
      // other is null when no region shows that number.
      var number = int.Parse(commandParameter.ToString());
      var other = ConfigurationService.Configuration.Regions.FirstOrDefault(r => r.VideoSource.Number == number);
      UsageReporting.ReportUsage("MWP_Dashboard_ExchangeRegion", $"{Region?.FullName} {other?.FullName}");
      DeviceManagerService.DeviceContext.State.ExchangedRegions(Region, other);
      IsExpanded = false;
      IsHighlighted = false;
    }

    [WCCommand("ShowSettings")]
    public void ShowSettings()
    {
      UsageReporting.ReportUsage("MWP_Dashboard_Region_ShowSettings", $"{Region?.FullName} {VideoSource?.FullName}");
      // Uses the default ShouldExpand of true, so the properties pane opens.
      Messenger.Publish(new RequestShowSettingsMessage(this, VideoSource));
    }

    [WCCommand("Expand")]
    public void Expand()
    {
      UsageReporting.ReportUsage("MWP_Dashboard_Region_Expand", $"{Region?.FullName} {VideoSource?.FullName}");
      IsExpanded = true;
      IsHighlighted = true;
      // Passes false so the selection changes without forcing the pane open.
      Messenger.Publish(new RequestShowSettingsMessage(this, VideoSource, false));
    }
    [WCCommand("Colapse")]
    public void Colapse()
    {
      UsageReporting.ReportUsage("MWP_Dashboard_Region_Colapse", $"{Region?.FullName} {VideoSource?.FullName}");
      IsHighlighted = false;
      IsExpanded = false;
    }

    [WCCommand("MouseEnter")]
    public void MouseEnter()
    {
      IsHighlighted = true;
    }
    [WCCommand("MouseLeave")]
    public void MouseLeave()
    {
      // An expanded region keeps its highlight when the mouse leaves; Colapse clears both flags.
      if (!IsExpanded)
      {
        IsHighlighted = false;
      }
    }


    /// <summary>
    /// Position values are read straight from the window's canvas center coordinates and depend on
    /// VideoSource being set.
    /// </summary>
    public double Left
    {
      get
      {
        return VideoSource.CanvasCenterX;
      }
    }
    public double Top
    {
      get
      {
        return VideoSource.CanvasCenterY;
      }
    }
    public double Width
    {
      get
      {
        return VideoSource.CanvasWidth;
      }
    }
    public double Height
    {
      get
      {
        return VideoSource.CanvasHeight;
      }
    }
    public int Zorder
    {
      get
      {
        return VideoSource.Zorder;
      }
    }

    bool _isExpanded;
    bool _isHighlighted;
    Region _region;
    private MvxSubscriptionToken _propertyChangedMessageToken;
  }
}
