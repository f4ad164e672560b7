/*
 * Hosts the IP stream list on the settings page by wrapping an IPStreamsMediaProviderViewModel
 * built over an IPStreamContentProvider. Start creates the wrapper and listens to its property
 * changes, relaying the two emptiness flags and full refreshes to this page's bindings, and
 * navigation events are passed through to it. Start must run before navigation or any property
 * read, since they all use the wrapper. Removing all streams asks for confirmation, then clears
 * the wrapper's items before clearing the saved streams on the device.
 */
using MvvmCross.ViewModels;
using Panther.Core.Model;
using Panther.Core.Providers;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.Devices.Playlists.ContentProviders;

namespace Panther.Core.ViewModels.Settings
{
    public class IPStreamConfigurationViewModel : BaseSettingsPageViewModel
    {
        public void Create()
        {
        }

        public override void Start()
        {
            // The provider gets the device context, a new Media4KInputConnector,
            // Encoder100Service, the current configuration and EztvServerService.
            var provider = ObjectCreator.Create<IPStreamContentProvider>(DeviceManagerService.DeviceContext,
                                                                        new Model.Media4KInputConnector(),
                                                                        Encoder100Service,
                                                                        ConfigurationService.Configuration,
                                                                        EztvServerService);
            IPStreamsMediaProviderViewModel = ObjectCreator.CreateAndStart<IPStreamsMediaProviderViewModel>(provider, false);
            // This page's IsRootEmpty and IsDiscoveredItemsEmpty only read the wrapper, so without
            // this handler the view would never learn that they changed.
            IPStreamsMediaProviderViewModel.PropertyChanged += IPStreamsMediaProviderViewModel_PropertyChanged;
            base.Start();
        }

        private void IPStreamsMediaProviderViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // The case labels use this class's property names, which match the wrapper's, so
                // the same names are raised again on this page.
                case nameof(IsRootEmpty):
                    RaisePropertyChanged(() => IsRootEmpty);
                    break;
                case nameof(IsDiscoveredItemsEmpty):
                    RaisePropertyChanged(() => IsDiscoveredItemsEmpty);
                    break;
                // An empty property name means every property changed, so all of this page's
                // properties are refreshed too.
                case "":
                    RaiseAllPropertiesChanged();
                    break;
            }
        }

        protected override void OnNavigatingTo()
        {
            IPStreamsMediaProviderViewModel.OnNavigatingTo();
        }

        protected override void OnNavigatingFrom()
        {
            IPStreamsMediaProviderViewModel.OnNavigatingFrom();
        }

        public bool IsRootEmpty
        {
            get { return IPStreamsMediaProviderViewModel.IsRootEmpty; }
        }

        public bool IsDiscoveredItemsEmpty
        {
            get
            {
                // Since IP Streams don't have any 'discovery' of their own, we need to also have the refresh be visible
                return IPStreamsMediaProviderViewModel.IsDiscoveredItemsEmpty && IPStreamsMediaProviderViewModel.CanRefreshDiscoveredEncoders;
            }
        }

        public IPStreamsMediaProviderViewModel IPStreamsMediaProviderViewModel { get; private set; }

        public bool CanRemoveAllIPStreams
        {
            get
            {
                return DeviceManagerService.DeviceContext.State.CanManagePlaylists;
            }
        }

        [WCCommand("RemoveAllIPStreams", nameof(CanRemoveAllIPStreams))]
        public async Task RemoveAllIPStreams()
        {
            UsageReporting.ReportUsage("Settings_Playlists_RemoveAllIPStreams");

            DialogSettings dialogSettings = new DialogSettings();
            dialogSettings.AffirmativeButtonText = "Yes, remove all IP streams";

            var dialogResult = await InteractionService.ShowContentDialogAsync(Resources.LocalStrings.Settings_IPStreams_RemoveAll_Title, Resources.LocalStrings.Settings_IPStreams_RemoveAll_Message, MessageDialogOptions.DestructiveAffirmativeAndNegative, dialogSettings);
            if (dialogResult == MessageDialogButtons.Affirmative)
            {
                UsageReporting.ReportUsage("Settings_Playlists_RemoveAllIPStreams_Remove");
                // Local items are removed before the device's saved streams are cleared. If
                // removing the local items throws, the device call is never reached.
                await IPStreamsMediaProviderViewModel.RemoveAllIPStreamItems();
                await DeviceManagerService.DeviceContext.State.ClearSavedIPStreamsAsync();
            }
            else
            {
                UsageReporting.ReportUsage("Settings_Playlists_RemoveAllIPStreams_Cancel");
            }
        }
    }
}
