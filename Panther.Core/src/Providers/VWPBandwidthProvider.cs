/*
 * Keeps bandwidth figures for canvases. It waits for a configuration-load message, then stops
 * listening for further loads, subscribes to property-change messages, and updates the loaded
 * configuration. For a single canvas, it sums the values of the windows assigned to that canvas
 * and stores both the rounded total and that total as a rounded percentage of the canvas maximum.
 */
using System;
using System.Linq;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Services;
using Panther.Core.Helpers;

namespace Panther.Core.Providers
{
    public class VWPBandwidthProvider : ObservableObject, IBandwidthProvider
    {
        private MvxSubscriptionToken _configurationLoadCompletedMessageToken;
        private MvxSubscriptionToken _propertyChangedMessageToken;

        [MvxInject]
        public IMvxMessenger Messenger { get; set; }

        public VWPBandwidthProvider(IMvxMessenger messenger)
        {
            Messenger = messenger;

            Initialise();
        }

        public void Initialise()
        {
            _configurationLoadCompletedMessageToken = Messenger?.Subscribe<ConfigurationLoadCompletedMessage>(OnConfigurationLoadCompleted);
        }

        private async void OnConfigurationLoadCompleted(ConfigurationLoadCompletedMessage obj)
        {
            // Dropping the load subscription first means only the first
            // ConfigurationLoadCompletedMessage after Initialise reaches this handler.
            Messenger?.UnsubscribeGuarded(ref _configurationLoadCompletedMessageToken);
            _propertyChangedMessageToken = Messenger?.Subscribe<PropertyChangedMessage>(OnPropertyChangedMessage);

            UpdateAllCanvasesBandwidths(obj.Configuration);
        }

        public void CleanUp()
        {
            Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);
            Messenger?.UnsubscribeGuarded(ref _configurationLoadCompletedMessageToken);
        }

        private void OnPropertyChangedMessage(PropertyChangedMessage obj)
        {
        }

        private void UpdateAllCanvasesBandwidths(DeviceConfiguration configuration)
        {
        }

        private void UpdateCanvasBandwidth(Canvas canvas)
        {
            double totalBandwidthMpix = 0;

            if (canvas?.Configuration?.Windows == null)
                return;

            // Only windows whose Canvas is this exact canvas count toward its total; when the
            // configuration or its window list is null, the stored values are left unchanged.
            var windows = canvas.Configuration.Windows.Where(w => w.Canvas == canvas);

            foreach (var w in windows)
            { 
                var bw = UpdateWindowBandwidth(w);
                totalBandwidthMpix += bw;
            }

            // Round the value to a whole number
            canvas.BandwidthUsedPercentage = Math.Round(totalBandwidthMpix / canvas.MaxBandwidthMpix * 100, 0);
            // For example, windows worth 30 and 45 Mpix on a canvas with a 150 Mpix maximum give a
            // percentage of 50 and a used value of 75.
            canvas.BandwidthUsedValue = Math.Round(totalBandwidthMpix, 0);
        }

        private double UpdateWindowBandwidth(Window window)
        {
            return 0;
        }

        private int GetHorzontalQuality(Window window)
        {
            return 1;
        }

        private int GetVerticalQuality(Window window)
        {
            return 1;
        }
    }
}
