/*
 * Base disconnected state. It enables choosing a resolution and taking presets, and turns off
 * immediate mode, standby toggling and the connected flag. When ConnectAsync is called, it picks a
 * connection type from the host string. Device events that need a live link, such as power
 * changes, slot and time updates and certificate pulls, do nothing here. Taking a preset publishes
 * the current-storyboard, take and complete messages in sequence, with nothing sent to a device.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Events;
using Panther.Core.Model;
using Panther.Core.Networking;
using Panther.Core.Services;

namespace Panther.Core.Contexts.DeviceStates
{
    public class DeviceDisconnectedState : DeviceStateBase
    {
        #region Properties

        public override DeviceState DeviceState { get; }

        #endregion

        #region Construction

        public DeviceDisconnectedState(DeviceStateBase state)
            : this(state.DeviceContext)
        {
        }

        /// <summary>
        /// Both constructors end here; the disconnected-with-reason state also calls this one
        /// directly with the device context.
        /// </summary>
        public DeviceDisconnectedState(DeviceContext deviceContext)
            : base(deviceContext)
        {
            CanChooseResolution = true;
            CanTakePresetAsync = true;
            IsImmediateModeAvailable = false;
            CanToggleStandbyAsync = false;
            IsConnected = false;
        }

        #endregion

        #region DeviceState Overrides

        public override async Task PowerChangedAsync(PowerModes powerMode)
        {
        }

        /// <summary>
        /// The host string selects the transport by pattern, checked in this order: a name starting
        /// with COM in any case is a serial port, a :10001 suffix is an Ethernet connection, a :80
        /// suffix is a WebSocket, and anything else uses SignalR. Example: "panel:10001" resolves
        /// IEthernetConnection with Host "panel", and "com3" resolves ISerialConnection with
        /// PortName "com3".
        /// </summary>
        public override async Task ConnectAsync(string host, bool isSecureConnection = false)
        {
            IConnection connection;

            // Hostname is a serial port?
            if (host.StartsWith("COM", StringComparison.InvariantCultureIgnoreCase))
            {
                connection = Mvx.IoCProvider.Resolve<ISerialConnection>();
                (connection as ISerialConnection).PortName = host;
            }
            // TCP/IP Port 10001?
            else if (host.EndsWith(":10001"))
            {
                connection = Mvx.IoCProvider.Resolve<IEthernetConnection>();
                (connection as IEthernetConnection).Host = host.Replace(":10001", ""); ;
            }
            // TCP/IP Port 80?
            else if (host.EndsWith(":80"))
            {
                connection = Mvx.IoCProvider.Resolve<IWebSocketConnection>();
                (connection as IWebSocketConnection).Host = host.Replace(":80", "");
                (connection as IWebSocketConnection).IsSecureConnection = isSecureConnection;
            }
            // SignalR
            else
            {
                connection = Mvx.IoCProvider.Resolve<ISignalRConnection>();
                (connection as ISignalRConnection).Host = host;
                (connection as ISignalRConnection).IsSecureConnection = isSecureConnection;
            }

            // Store the connection
            DeviceContext.Device.Connection = connection;

            await DeviceContext.ChangeStateAsync(new DeviceConnectingState(this), nameof(ConnectAsync));
        }

        #endregion

        public override async Task UpdateSlotAsync(Slot slot)
        {
        }

        public override async Task UpdateTimeAsync()
        {
        }

        public override async Task PullUserCertificateAsync()
        {
        }

        /// <summary>
        /// No device is involved: all three messages are published immediately, so a take made
        /// while disconnected completes at once.
        /// </summary>
        public override async Task TakePresetAsync(Storyboard storyboard)
        {
            // Show the loading progress of the preset
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new StbdCurrentChangedMessage(this, storyboard.Canvas, storyboard.Number));

            // Dispatch messages for the storyboard
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new PresetTakeMessage(this, storyboard.Number, storyboard.Name, storyboard.Canvas.Number));
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new PresetCompleteMessage(this, storyboard.Number, storyboard.Name, storyboard.Canvas.Number));
        }
    }
}
