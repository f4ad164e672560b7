/*
 * Presents one discovered encoder device in the media browser and exposes its commands. These are
 * managing or removing the device, starting or stopping encoding, previewing the stream, and
 * adding it to the queue or a playlist over unicast or multicast. Start subscribes to the
 * encoder's property changes and OnDisposeManaged unsubscribes. In between, the handler turns
 * State and IsAccessible changes into change notifications for the Can* properties that gate the
 * commands. Device work goes through Encoder100Service, while queue, playlist and removal results
 * are published on Messenger for other listeners to act on.
 */
using System;
using System.Threading.Tasks;
using Panther.Core.Model.Playlists;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.ViewModels.Settings.CardConfiguration;
using MvvmCross;
using System.ComponentModel;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels
{
    public class Encoder100MediaBrowserItemViewModel : MediaBrowserItemViewModelBase<Encoder100Item>
    {
        /// <summary>
        /// The encoder's event holds this handler, and with it this view model, until
        /// OnDisposeManaged detaches it, so Start and OnDisposeManaged must stay paired.
        /// </summary>
        public override void Start()
        {
            base.Start();

            Item.Encoder.PropertyChanged += Item_PropertyChanged;
        }

        protected override void OnDisposeManaged()
        {
            // Detaches the handler added in Start; without this the encoder keeps a reference to
            // this view model after disposal.
            Item.Encoder.PropertyChanged -= Item_PropertyChanged;
        }

        /// <summary>
        /// Maps encoder property names to the derived Can* properties; any property name other than
        /// State and IsAccessible is ignored.
        /// </summary>
        void Item_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case "State":
                    // CanStartEncoding, CanStopEncoding and CanPreviewStream read Item.IsEncoding,
                    // so all three are raised when State changes.
                    RaisePropertyChanged(nameof(CanStartEncoding));
                    RaisePropertyChanged(nameof(CanStopEncoding));
                    RaisePropertyChanged(nameof(CanPreviewStream));
                    break;
                // CanManageDevice and CanRemoveDevice both read IsAccessible, so an accessibility
                // change flips both at once.
                case "IsAccessible":
                    RaisePropertyChanged(nameof(CanManageDevice));
                    RaisePropertyChanged(nameof(CanRemoveDevice));
                    break;
            }
        }

        public override GroupNamesEnum Group => GroupNamesEnum.Discovered;

        public override string GroupName => GroupDisplayNames.DiscoveredGroupName;

        [WCCommand("ManageDevice", nameof(CanManageDevice))]
        public async Task ManageDevice()
        {
            try
            {
                // The dialog view model is created and started with an anonymous object carrying
                // the encoder; a failure in creating or showing it is logged under the IPS tag and
                // not rethrown.
                var dlg = ObjectCreator.CreateAndStart<ManageEncoder100DialogViewModel>(new { Item.Encoder });
                await InteractionService.ShowContentDialogAsync(dlg);
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" {this}.ManageDevice: {Item.Encoder.Name} {Item.Encoder.URL} {ex.Message}");
            }
        }

        /// <summary>
        /// True only while the encoder is accessible, the exact opposite of CanRemoveDevice, so
        /// exactly one of manage and remove is enabled at any time.
        /// </summary>
        public bool CanManageDevice
        {
            get
            {
                return Item.Encoder.IsAccessible;
            }
        }

        [WCCommand("RemoveDevice", nameof(CanRemoveDevice))]
        public async Task RemoveDevice()
        {
            try
            {
                UsageReporting.ReportUsage("Encoder100MediaBrowserItemViewModel_RemoveDevice", Item.Encoder.Name + " " + Item.Encoder.URL);

                // Asks for confirmation with a destructive Remove button; only the affirmative
                // answer removes, and any other result is reported as a cancel.
                if(await InteractionService.ShowContentDialogAsync("Remove ENOCDER-100", $"Name: {Item.Encoder}\n\nURL: {Item.Encoder.URL}\n\nDo you want to remove the encoder from the list?",
                    MessageDialogOptions.DestructiveAffirmativeAndNegative, new DialogSettings() { AffirmativeButtonText="Remove"}) == MessageDialogButtons.Affirmative)
                {
                    UsageReporting.ReportUsage("Encoder100MediaBrowserItemViewModel_RemoveDevice_Remove", Item.Encoder.Name + " " + Item.Encoder.URL);

                    // Removal through the service comes before the message, so if it throws the
                    // message is not published and the error is only logged.
                    await Encoder100Service.RemoveDevice(Item.Encoder);

                    //tell provider to remove item
                    Messenger.Publish(new Encoder100RemovedMessage(this, Item.Encoder));
                }
                else {
                    UsageReporting.ReportUsage("Encoder100MediaBrowserItemViewModel_RemoveDevice_Cancel", Item.Encoder.Name + " " + Item.Encoder.URL);
                }
            }
            catch(Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" {this}.RemoveDevice: {Item.Encoder.Name} {Item.Encoder.URL} {ex.Message}");
            }
        }

        public bool CanRemoveDevice
        {
            get
            {
                return !Item.Encoder.IsAccessible;
            }
        }

        /// <summary>
        /// Unlike ManageDevice and RemoveDevice, StopEncoding and StartEncoding have no try/catch,
        /// so service failures reach the caller.
        /// </summary>
        [WCCommand("StopEncoding", nameof(CanStopEncoding))]
        public async Task StopEncoding()
        {
            UsageReporting.ReportUsage("Encoder100MediaBrowserItemViewModel_StopEncoding", Item.Encoder.Name + " " + Item.Encoder.URL);

            await Encoder100Service.StopEncoding(Item.Encoder);
        }

        /// <summary>
        /// Stop and Start read Item.IsEncoding in opposite senses, so only one of them is enabled
        /// at a time.
        /// </summary>
        public bool CanStopEncoding
        {
            get
            {
                return Item.IsEncoding;
            }
        }

        [WCCommand("StartEncoding", nameof(CanStartEncoding))]
        public async Task StartEncoding()
        {
            UsageReporting.ReportUsage("Encoder100MediaBrowserItemViewModel_StartEncoding", Item.Encoder.Name + " " + Item.Encoder.URL);

            await Encoder100Service.StartEncoding(Item.Encoder);
        }

        public bool CanStartEncoding
        {
            get
            {
                return !Item.IsEncoding;
            }
        }

        [WCCommand("UnicastAddToQueue")]
        public void UnicastAddToQueue()
        {
            UsageReporting.ReportUsage("Encoder100MediaBrowserItemViewModel_UnicastAddToQueue", Item.Encoder.Name + " " + Item.Encoder.IPAddress);

            // The unicast entry keeps whatever protocol GetActiveQueueItem gives it, and its usage
            // report uses the unicast IP address.
            IActiveQueueItem aqItem = Item.GetActiveQueueItem();

            Messenger.Publish(new Encoder100UnicastAddToQueueMessage(this, aqItem));
        }

        [WCCommand("UnicastAddToPlaylist")]
        public void UnicastAddToPlaylist()
        {
            UsageReporting.ReportUsage("Encoder100MediaBrowserItemViewModel_UnicastAddToPlaylist", Item.Encoder.Name + " " + Item.Encoder.IPAddress);

            IActiveQueueItem aqItem = Item.GetActiveQueueItem();

            Messenger.Publish(new Encoder100UnicastAddToPlaylistMessage(this, aqItem));
        }

        [WCCommand("MulticastAddToQueue")]
        public void MulticastAddToQueue()
        {
            UsageReporting.ReportUsage("Encoder100MediaBrowserItemViewModel_MulticastAddToQueue", Item.Encoder.Name + " " + Item.Encoder.MulticastIPAddress);

            IActiveQueueItem aqItem = GetMulticastActiveQueueItem();

            Messenger.Publish(new Encoder100MulticastAddToQueueMessage(this, aqItem));
        }

        [WCCommand("MulticastAddToPlaylist")]
        public void MulticastAddToPlaylist()
        {
            UsageReporting.ReportUsage("Encoder100MediaBrowserItemViewModel_MulticastAddToPlaylist", Item.Encoder.Name + " " + Item.Encoder.MulticastIPAddress);

            IActiveQueueItem aqItem = GetMulticastActiveQueueItem();

            Messenger.Publish(new Encoder100MulticastAddToPlaylistMessage(this, aqItem));
        }

        /// <summary>
        /// Builds the same entry as the unicast commands, then sets its protocol to RTSP multicast;
        /// both multicast commands go through here.
        /// </summary>
        IActiveQueueItem GetMulticastActiveQueueItem()
        {
            IActiveQueueItem aqItem = Item.GetActiveQueueItem();

            aqItem.Protocol = ActiveQueueItemProtocol.RTSPMulticast;

            return aqItem;
        }

        [WCCommand("PreviewStream", nameof(CanPreviewStream))]
        public void PreviewStream()
        {
            UsageReporting.ReportUsage("Encoder100MediaBrowserItemViewModel_PreviewStream", Item.Encoder.Name + " " + Item.Encoder.URL);

            // The service is resolved from the IoC container here rather than used through
            // Encoder100Service; if resolution yields null, the null-conditional call skips the
            // preview.
            var encoder100= Mvx.IoCProvider.Resolve<IEncoder100Service>();
            encoder100?.PreviewStream(Item.Encoder.URL, Item.Encoder.Name);
        }

        public bool CanPreviewStream
        {
            get
            {
                return Item.IsEncoding;
            }
        }
    }
}
