/*
 * Backs one window tile on the meeting dashboard. Start subscribes to video input connection
 * messages, which refresh IsConnected. It also subscribes to model property change messages, which
 * refresh every property, but only when the sender is this tile's Window. Commands publish
 * requests to present the window or to open its settings, and ManagePlaylists opens a playlist
 * dialog for media inputs.
 */
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Extensions;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.Model;

namespace Panther.Core.ViewModels.Dashboard
{
    public class MWPMeetingWindowViewModel : BaseViewModel
    {
        private bool _isFullScreen;


        [MvxInject]
        public IMWPMeetingService MeetingService { get; set; }

        public Model.Window Window { get; set; }

        public bool IsFullScreen { get => _isFullScreen; set { _isFullScreen = value; RaisePropertyChanged(nameof(IsFullScreen)); } }

        /// <summary>
        /// False when the window's input is not a VideoInputConnector.
        /// </summary>
        public bool IsConnected => (Window.Input as VideoInputConnector)?.IsConnected ?? false;

        private MvxSubscriptionToken _videoInputConnectionMessageToken;
        private MvxSubscriptionToken _propertyChangedMessageToken;

        public override void Start()
        {
            base.Start();

            _videoInputConnectionMessageToken = Messenger.Subscribe<VideoInputConnectionChangedMessage>(DoVideoInputConnectionChanged);
            _propertyChangedMessageToken = Messenger.Subscribe<MVVM.PropertyChangedMessage>(DoPropertyChangedMessage);
        }

        private void DoVideoInputConnectionChanged(VideoInputConnectionChangedMessage obj)
        {
            RaisePropertyChanged(nameof(IsConnected));
        }

        private void DoPropertyChangedMessage(MVVM.PropertyChangedMessage obj)
        {
            // Messages about other windows are ignored, using a reference comparison against
            // Window.
            if (obj.Sender != Window) return;

            RaiseAllPropertiesChanged();
        }

        [WCCommand]
        public void RequestPresent()
        {
            UsageReporting.ReportUsage("MWP_Dashboard_SelectPresenter", $"{Window?.Number.ToLetter()}");
            Messenger.Publish(new Contexts.RequestPresenterMessage(this, Window));
        }


        [WCCommand]
        public void ShowSettings()
        {
            UsageReporting.ReportUsage("MWPM_Dashboard_Present_ShowSettings", $"{Window?.FullName}");
            
            // The properties view model handles this message and stores Window as its selected
            // item.
            Messenger.Publish(new RequestShowSettingsMessage(this, Window, true));
        }

        [WCCommand]
        public async Task ManagePlaylists()
        {
            // The channel is null when the input is not a Media4KInputConnector;
            // ShowManagePlaylists exposes that same test.
            ManagePlaylistsDialogViewModel vm = ObjectCreator.CreateAndStart<ManagePlaylistsDialogViewModel>(new { channel = Window.Input as Media4KInputConnector });
            // Waits for the dialog to close before the encoder monitor is stopped below.
            await InteractionService.ShowContentDialogAsync(vm);

            // When Encoder100Service is null, ?. produces a null task, so a completed task is
            // awaited instead.
            await (Encoder100Service?.StopMonitorService() ?? Task.CompletedTask);
        }

        public bool ShowManagePlaylists => (Window?.Input is Media4KInputConnector);
    }
}
