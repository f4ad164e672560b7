/*
 * Tracks which item the properties pane shows and whether the pane is open. Other view models
 * publish a RequestShowSettingsMessage. The handler is subscribed on the main thread in Start and
 * removed on dispose; it stores the item as SelectedVideoSource and may open the pane, while
 * HideSettings closes it. Usage reports name the underlying item, unwrapping an
 * EditorItemViewModel to its Item.
 */
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.ViewModels.Dashboard
{
    public class MWPMeetingPropertiesViewModel : BaseViewModel
    {

        

        private object _selectedVideoSource;

        private bool _showPropertiesPane;


        private MvxSubscriptionToken _showSettingsMessageToken;

        public object SelectedVideoSource { get => _selectedVideoSource; set { _selectedVideoSource = value; RaisePropertyChanged(nameof(SelectedVideoSource)); } }

        public bool ShowPropertiesPane { get => _showPropertiesPane; set  
            {
                // Reports usage and raises a change notification on every set, even when the value
                // is unchanged.
                UsageReporting.ReportUsage("MWPM_Dashboard_Properties_ShowPropertiesPane", $"{((SelectedVideoSource is EditorItemViewModel) ? (SelectedVideoSource as EditorItemViewModel)?.Item : SelectedVideoSource)} {value}");
                _showPropertiesPane = value; 
                RaisePropertyChanged(nameof(ShowPropertiesPane)); 
            } 
        }

        public override void Start()
        {
            _showSettingsMessageToken = Messenger.SubscribeOnMainThread<RequestShowSettingsMessage>(RequestShowSettings);
        }

        protected override void OnDisposeManaged()
        {
            Messenger.Unsubscribe<RequestShowSettingsMessage>(_showSettingsMessageToken);
        }


        private void RequestShowSettings(RequestShowSettingsMessage obj)
        {
            // Placeable items are wrapped in a started EditorItemViewModel; anything else is shown
            // as it is.
            object item = obj.Item is Model.IPlaceableItem ? ObjectCreator.CreateAndStart<EditorItemViewModel>(new { Item = obj.Item }) : obj.Item;
            UsageReporting.ReportUsage("MWPM_Meeting_Dashboard_Properties_ShowSettings", $"{obj.Item}");
            SelectedVideoSource = item;
            // A message can open the pane but never close it. A closed pane with ShouldExpand
            // false stays closed, a closed pane with ShouldExpand true opens, and an open pane
            // stays open.
            ShowPropertiesPane = ShowPropertiesPane || obj.ShouldExpand;
        }


        [WCCommand]
        public void HideSettings()
        {
            UsageReporting.ReportUsage("MWPM_Dashboard_Properties_HideSettings", $"{((SelectedVideoSource is EditorItemViewModel) ? (SelectedVideoSource as EditorItemViewModel)?.Item : SelectedVideoSource)}");
            ShowPropertiesPane = false;
        }
    }
}
