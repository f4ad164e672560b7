/*
 * Tracks one device through DeviceStateBase states. It creates the device controller, starts in
 * the disconnected state, and forwards device events and messenger messages to whichever state is
 * current. Each handler reads State at the moment it runs, so its behaviour follows the latest
 * transition, including those the states request themselves. Device property changes are raised
 * again as a change of every property, so views bound to the forwarded values refresh.
 */
using Panther.Core.Contexts.DeviceStates;
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Devices;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using MvvmCross;
using System;
using System.ComponentModel;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Navigation;
using Panther.Core.Messaging;
using Panther.Core.Devices.Controllers;
using System.IO;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;
using MvvmCross.Commands;
using Panther.Core.ViewModels.Dialogs;
using MvvmCross.ViewModels;
using Panther.Core.Extensions;
using System.Diagnostics.CodeAnalysis;
using MvvmCross.Core;
using Panther.Core.Devices.Events;

namespace Panther.Core.Contexts
{
	public class DeviceContext : ContextBase<DeviceStateBase>
    {
        public DeviceController Device { get; set; }
        /// <summary>
        /// Forwards to the current state, so it changes with each transition. The State setter
        /// raises all properties, which refreshes bindings to this one.
        /// </summary>
        public DeviceState DeviceState => State.DeviceState;

        public bool NotifyOfRestarts { get; set; } = true;

        public DeviceContext()
		{

		}

		/// <summary>
		/// The tokens are kept in fields because MvvmCross messenger subscriptions are weak by
		/// default and end once their token is collected.
		/// </summary>
		MvxSubscriptionToken? _powerModeChangedMesssageToken;
		MvxSubscriptionToken? _propertyAcceptedChangeMessageToken;
		MvxSubscriptionToken? _propertyChangedMessageToken;
		MvxSubscriptionToken? _devicePowerModeChangedMessageToken;

		public void Create()
        {
            // The device's event handlers are wired before the first state is set.
            Device = ObjectCreator.Create<DeviceController>();
            Device.RestartDetected += RestartDetected;
            Device.AutomaticLogoutDetected += AutomaticLogoutDetected;
            Device.PropertyChanged += Device_PropertyChanged;
			// Waits synchronously so the context has a state before Create returns and before any
			// event can reach a handler that reads State.
			ChangeStateAsync(new DeviceDisconnectedState(this)).Wait();

            // The Messenger may be null if it was not injected, and then the subscriptions are
            // skipped. They follow the first state, so no message finds State null.
            _powerModeChangedMesssageToken = Messenger?.SubscribeOnMainThread<PowerModeChangedMesssage>(DoPowerModeChanged);
            _propertyAcceptedChangeMessageToken = Messenger?.SubscribeOnMainThread<PropertyAcceptedChangeMessage>(DoPropertyAcceptedChangeMessage);
			_propertyChangedMessageToken = Messenger?.SubscribeOnMainThread<PropertyChangedMessage>(DoPropertyChangedMessage);
			_devicePowerModeChangedMessageToken = Messenger?.SubscribeOnMainThread<DevicePowerModeChangedMessage>(DoDevicePowerModeChangedMessage);
        }

		/// <summary>
		/// async void: the messenger does not await the state's handler, so a failure there never
		/// reaches the code that published the message.
		/// </summary>
		private async void DoDevicePowerModeChangedMessage(DevicePowerModeChangedMessage obj)
        {
			await State.DevicePowerModeChangedAsync(obj.DevicePowerModes);
		}

		private void DoPropertyChangedMessage(PropertyChangedMessage obj)
		{
			// Hands off to an async void method, so the subscription callback returns at once.
			PropertyChangedMessage(obj);
		}
        private async void PropertyChangedMessage(PropertyChangedMessage obj)
        {
			await State.PropertyChangedMessage(obj);
		}

		private void DoPropertyAcceptedChangeMessage(PropertyAcceptedChangeMessage obj)
        {
			PropertyAcceptedChangedMessage(obj);
		}

        private async void PropertyAcceptedChangedMessage(PropertyAcceptedChangeMessage obj)
        {
			await State.PropertyAcceptedChangedMessage(obj);
		}

		private void Device_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseAllPropertiesChanged();
        }

		private async void DoPowerModeChanged(PowerModeChangedMesssage obj)
        {
			await State.PowerChangedAsync(obj.PowerMode);
		}

		private async void RestartDetected(object sender, EventArgs e)
        {
			await State.RestartDetectedAsync();
		}

        private async void AutomaticLogoutDetected(object sender, EventArgs e)
        {
			await State.AutoLogoutAsync();
		}
	}
}
