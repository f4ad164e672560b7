/*
 * Presents one window view model per configured window and tracks which window the device is
 * presenting. Start builds the collection from ConfigurationService, subscribes to view-state
 * messages, then applies the device's current view state and presented window. SetSelected pushes
 * the full-screen flag into every window view model, selects the window whose letter matches the
 * presented value, and publishes a request to show that window's settings.
 */
using System.Linq;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.Events;
using Panther.Core.Extensions;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dashboard;
using Panther.Core.Model;

namespace Panther.Core.ViewModels.MWP.Dashboard
{
    public class MWPMeetingWindowsViewModel : BaseViewModel
	{
		private bool _isFullScreen;

		public bool IsFullScreen
		{
			get => _isFullScreen;
			set
			{
				_isFullScreen = value;
				RaisePropertyChanged("IsFullScreen");
			}
		}


		private ObservableViewModelCollection<MWPMeetingWindowViewModel, Window> _regionViewModels;
        private MvxSubscriptionToken _viewstateChangingToken;

        public ObservableViewModelCollection<MWPMeetingWindowViewModel, Window> WindowViewModels { get { return _regionViewModels;  } 
			set
			{
				_regionViewModels = value;
				RaisePropertyChanged("WindowViewModels");
			}
		}

        public override void Start()
		{
			// Each item is built and started from its Window by the factory passed here.
			WindowViewModels = new ObservableViewModelCollection<MWPMeetingWindowViewModel, Window>(ConfigurationService.Configuration.Windows,
				w => ObjectCreator.CreateAndStart<MWPMeetingWindowViewModel>(new { Window = w }));

			_viewstateChangingToken = Messenger?.Subscribe<ViewStateChangingMessage>(OnViewStateChanging);
            var control = DeviceManagerService.DeviceContext.Device.Configuration.Control;
            SetSelected(control.ViewState, control.PresentCurrent);
		}

		private void SetSelected(MWPMeetingViewState viewState, string value)
		{
			// Only PresentFullscreen sets the flag; PresentThumbnails clears it but still selects
			// a window.
			IsFullScreen = viewState == MWPMeetingViewState.PresentFullscreen;

			foreach(var wvm in WindowViewModels)
			{
				wvm.IsFullScreen = IsFullScreen;
			}

            switch (viewState)
			{
				case MWPMeetingViewState.PresentThumbnails:
				case MWPMeetingViewState.PresentFullscreen:
					// Value is compared with each window number converted by ToLetter; if none
					// matches, the selection is null and the settings request carries a null
					// window.
					var vm = WindowViewModels.FirstOrDefault(wvm => wvm.Window.Number.ToLetter() == value);
					SelectedWindowViewModel = vm;

                    Messenger.Publish(new RequestShowSettingsMessage(this, SelectedWindowViewModel?.Window, false));
					break;
				
				default:
					SelectedWindowViewModel = null;
					break;
			}
			
		}

		private void OnViewStateChanging(ViewStateChangingMessage obj)
		{
            SetSelected(obj.State, obj.Value);
		}

		private MWPMeetingWindowViewModel _selectedRegionViewModel;

		public MWPMeetingWindowViewModel SelectedWindowViewModel
		{
			get { return _selectedRegionViewModel; }
			set
			{
				_selectedRegionViewModel = value;
				RaisePropertyChanged("SelectedWindowViewModel");
			}
		}

		protected override void OnDisposeManaged()
		{
			Messenger?.Unsubscribe<ViewStateChangingMessage>(_viewstateChangingToken);
			// Unsubscribing comes first so later messages no longer call SetSelected on the
			// disposed collection.
			WindowViewModels.Dispose();
			WindowViewModels = null;
		}
	}
}
