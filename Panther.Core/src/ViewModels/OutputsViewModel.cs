/*
 * Shows a layout's output list as an expandable tree node of editor item view models, with
 * combined "all visible" and "all locked" switches. Start must run first: it fills Displays from
 * Layout.OutputList, subscribes to messenger property-change messages and hooks collection
 * changes. Both of these only raise change notifications for the combined flags, which are always
 * recomputed from the items. Disposal reverses those steps and releases the items.
 */
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Extensions;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.ViewModels
{
  public class OutputsViewModel : BasePageViewModel, IHierarchicalItem
  {
    /// <summary>
    /// The expanded state is read from and written to Layout.IsOutputsExpanded, so the layout holds
    /// it rather than this view model.
    /// </summary>
    public bool IsExpanded
    {
      get => Layout.IsOutputsExpanded;
      set => Layout.IsOutputsExpanded = value;
    }


    public IEnumerable Children => Displays;
    
    public Layout Layout { get; set; }

    public VideoWallViewModel Parent { get; set; }

    private ObservableViewModelCollection<ViewportEditorItemViewModel, IViewport> _displays;

    public ObservableViewModelCollection<ViewportEditorItemViewModel, IViewport> Displays
    {
      get => _displays;
      set
      {
        _displays = value;
        RaisePropertyChanged();
      }
    }

    public bool AllVisible
    {
      // Any() is needed because All() is true on an empty sequence. With no displays this reads
      // false rather than true.
      get => Displays.Any() && Displays.All(item => item.IsVisible);
      set
      {
        // The usage report carries the layout number and the new value, for example "3 True".
        UsageReporting.ReportUsage("VideoWall_OutputsViewModel_AllVisible", $"{Layout.Number} {value}");

        Displays.ForEach(i => i.IsVisible = value);
        RaisePropertyChanged();
      }
    }
    public bool AllLocked
    {
      get => Displays.Any() && Displays.All(item => item.IsLocked);
      set
      {
        UsageReporting.ReportUsage("VideoWall_OutputsViewModel_AllLocked", $"{Layout.Number} {value}");

        Displays.ForEach(i => i.IsLocked = value);
        RaisePropertyChanged();
      }
    }

    public override void Start()
    {
      Displays = new ObservableViewModelCollection<ViewportEditorItemViewModel, IViewport>(
        Layout.OutputList,
        m =>
        {
          // Connector models get a connector editor item and every other viewport gets an output
          // map editor item. Both are created and started with the model and the shared Parent.
          ViewportEditorItemViewModel item = m is VideoOutputConnector
            ? ObjectCreator.CreateAndStart<VideoOutputConnectorEditorItemViewModel>(new { m, Parent })
            : ObjectCreator.CreateAndStart<OutputMapEditorItemViewModel>(new { m, Parent });

          // Each item is positioned before it enters the collection.
          item.SetInitialPosition();
          return item;
        });
      // The token is kept so that disposal can unsubscribe. The handler runs on the main thread.
      _propertyChangedMessageToken = Messenger.SubscribeOnMainThread<PropertyChangedMessage>(DoPropertyChangedMessage);
      Displays.CollectionChanged += Displays_CollectionChanged;
    }

    /// <summary>
    /// Adding or removing items can change the combined values, so both are re-announced.
    /// </summary>
    private void Displays_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      RaisePropertyChanged("AllLocked");
      RaisePropertyChanged("AllVisible");
    }

    MvxSubscriptionToken _propertyChangedMessageToken;

    private void DoPropertyChangedMessage(PropertyChangedMessage obj)
    {
      // Ignores changes from viewports that belong to other layouts.
      if ((obj.Sender as IViewport)?.Layout != Layout) return;
      switch (obj.PropertyName)
      {
        case nameof(Model.IViewport.IsLocked):
          RaisePropertyChanged("AllLocked");
          break;
          
        case nameof(Model.IViewport.IsVisible):
          RaisePropertyChanged("AllVisible");
          break;

        case nameof(Model.Layout.IsOutputsExpanded):
          RaisePropertyChanged("IsExpanded");
          break;
      }
    }
    protected override void OnDisposeManaged()
    {
      // Unsubscribing comes first so that no message reaches a handler after its collection has
      // been disposed.
      Messenger.UnsubscribeGuarded(ref _propertyChangedMessageToken);
      Displays.CollectionChanged -= Displays_CollectionChanged;
      Displays.ForEach(s => s.Dispose());
      Displays.Dispose();
      Displays = null;
    }
  }
}
