/*
 * Keeps a single lobby view model and marks it selected only while the device's view state is
 * Lobby. Start builds the collection, subscribes to view-state changes, then applies the view
 * state already in the device configuration; OnDisposeManaged unsubscribes before dropping the
 * collection.
 */
using System.Collections.ObjectModel;
using System.Linq;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.Events;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dashboard;
using Panther.Core.Model;

namespace Panther.Core.ViewModels.MWP.Dashboard
{
    public class MWPMeetingLobbysViewModel : BaseViewModel
	{
		private ObservableCollection<MWPMeetingLobbyViewModel> _regionViewModels;
		private MvxSubscriptionToken _viewstateChangingToken;

		public ObservableCollection<MWPMeetingLobbyViewModel> LobbyViewModels
		{
			get { return _regionViewModels;  } 
			set
			{
				_regionViewModels = value;
				RaisePropertyChanged("LobbyViewModels");
			}
		}

		public override void Start()
		{
			// The collection must exist before SetSelected runs, since FirstOrDefault on a null
			// collection would throw.
			LobbyViewModels = new ObservableCollection<MWPMeetingLobbyViewModel> { ObjectCreator.CreateAndStart<MWPMeetingLobbyViewModel>() };

			// Messenger may be null, leaving the token null; disposal uses the same
			// null-conditional call.
			_viewstateChangingToken = Messenger?.Subscribe<ViewStateChangingMessage>(OnViewStateChanging);
			var control = DeviceManagerService.DeviceContext.Device.Configuration.Control;
			SetSelected(control.ViewState);
		}

		
		
		private void OnViewStateChanging(ViewStateChangingMessage obj)
		{
			SetSelected(obj.State);
		}

		private void SetSelected(MWPMeetingViewState viewState)
		{
			switch (viewState)
			{
				case MWPMeetingViewState.Lobby:
					var vm = LobbyViewModels.FirstOrDefault();
					SelectedLobbyViewModel = vm;
					break;
				
				// Every state other than Lobby clears the selection.
				default:
					SelectedLobbyViewModel = null;
					break;
			}
			
		}

		private MWPMeetingLobbyViewModel _selectedLobbyViewModel;

		public MWPMeetingLobbyViewModel SelectedLobbyViewModel
		{
			get { return _selectedLobbyViewModel; }
			set
			{
				_selectedLobbyViewModel = value;
				RaisePropertyChanged("SelectedLobbyViewModel");
			}
		}

		protected override void OnDisposeManaged()
		{
			// Unsubscribing first stops later messages from reaching SetSelected after
			// LobbyViewModels is null.
			Messenger?.Unsubscribe<ViewStateChangingMessage>(_viewstateChangingToken);
			LobbyViewModels = null;
		}
	}
}
