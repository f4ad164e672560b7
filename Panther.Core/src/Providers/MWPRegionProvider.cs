/*
 * When a region-exchange message arrives, swaps the Windows shown by the two regions it names. It
 * also trades their canvas size, centre and Zorder, and points each window's storyboard animations
 * at the other window. The constructor assigns the services and then calls Initialise, which
 * subscribes. Cleanup removes that subscription with the stored token. All commits for one
 * exchange happen inside a single SuspendImmediateMode scope.
 */
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Contexts.DeviceStates;
using Panther.Core.Devices;
using Panther.Core.Devices.Events;
using Panther.Core.Devices.Scoping;
using Panther.Core.Extensions;
using Panther.Core.MVVM;
using Panther.Core.Model;
using Panther.Core.Model.Animations;
using Panther.Core.Services;
using System.Linq;

namespace Panther.Core.Providers
{
    public class MWPRegionProvider : ObservableObject, IMWPRegionProvider
    {
        /// <summary>
        /// Kept so Cleanup can unsubscribe the same handler that Initialise registered.
        /// </summary>
        MvxSubscriptionToken _regionExchangingMessageToken;

        [MvxInject]
        public IDeviceManagerService DeviceManagerService { get; set; }

        [MvxInject]
        public IConfigurationService ConfigurationService { get; set; }

        [MvxInject]
        public IMvxMessenger Messenger { get; set; }

        public MWPRegionProvider(IDeviceManagerService deviceManagerService, IConfigurationService configurationService, IMvxMessenger messenger)
        {
            DeviceManagerService = deviceManagerService;
            ConfigurationService = configurationService;
            Messenger = messenger;
            Initialise();
        }

        public void Initialise()
        {
            // Handler runs on the main thread. Messenger must be non-null here.
            _regionExchangingMessageToken = Messenger.SubscribeOnMainThread<RegionExchangingMessage>(RegionExchangingChanged);
        }

        public void Cleanup()
        {
            Messenger.Unsubscribe<RegionExchangingMessage>(_regionExchangingMessageToken);
        }

        private void RegionExchangingChanged(RegionExchangingMessage obj)
        {
            using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
            {
                // A null NewRegion swaps nothing. The return still disposes the scope.
                if (obj.NewRegion is null)
                {
                    return;
                }
                // Both regions must hold a Window, or the swap below throws.
                var r1 = obj.Region.VideoSource as Window;
                var r2 = obj.NewRegion.VideoSource as Window;

                // exchange region.
                obj.Region.VideoSource = r2;
                // Geometry and Zorder stay with the region: r1 now sits in NewRegion and takes the
                // size, centre and Zorder that r2 had there.
                obj.NewRegion.VideoSource = r1;

                // exchange properties
                (r1.CanHeight, r2.CanHeight) = (r2.CanHeight, r1.CanHeight);
                (r1.CanWidth, r2.CanWidth) = (r2.CanWidth, r1.CanWidth);
                (r1.CanXCentre, r2.CanXCentre) = (r2.CanXCentre, r1.CanXCentre);
                (r1.CanYCentre, r2.CanYCentre) = (r2.CanYCentre, r1.CanYCentre);
                (r1.Zorder, r2.Zorder) = (r2.Zorder, r1.Zorder);
                // Commits come after all five swaps, so each window and region is accepted with
                // its final values.
                r1.AcceptChanges();
                r2.AcceptChanges();
                obj.Region.AcceptChanges();
                obj.NewRegion.AcceptChanges();

                // exchange keyframe animations
                var r1Keys = ConfigurationService.Configuration.Storyboards.SelectMany(s => s.Animations.Values.Where(a => a.TargetObject is Window).Where(a => a.TargetObject == r1)).ToList();
                var r2Keys = ConfigurationService.Configuration.Storyboards.SelectMany(s => s.Animations.Values.Where(a => a.TargetObject is Window).Where(a => a.TargetObject == r2)).ToList();
                r1Keys.ForEach(k => k.TargetObject = r2);
                r2Keys.ForEach(k => k.TargetObject = r1);
                // Every storyboard is committed, including ones where no animation changed.
                ConfigurationService.Configuration.Storyboards.ForEach(s => s.AcceptChanges());
            }
        }
    }
}
