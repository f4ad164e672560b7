/*
 * Runs UDP device discovery: a poller thread broadcasts IDENTIFY to the discovery port, waits out
 * a response window, then compares the devices that answered with those from the previous window
 * and marks the silent ones offline. DeviceEndpoint's receiver thread feeds each answer into two
 * queues. _deviceDiscoveryQueue is drained once per window by the poller. _polledDevices is
 * consumed item by item by PollAndUpdateDeviceCollectionAsync, which merges each device into the
 * application service's Devices list by serial number. BeginDeviceManagement must run first
 * (ConfigureDevice and RequestDeviceScan call it when needed), and StopDeviceManagement ends the
 * work by clearing _isRunning, closing the sockets and interrupting sleeps.
 */
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.DeviceDiscovery.Helpers;

namespace Panther.Core.DeviceDiscovery
{
    public class DeviceDiscoveryManager : IDeviceDiscoveryManager
    {
        public bool DeviceScanInProgress { get; private set; }

        /// <summary>
        /// Number of consecutive response windows a device may miss before it is marked Offline; at
        /// 1, the first missed window is enough.
        /// </summary>
        public uint MaxUnansweredBroadcasts = 1;

        /// <summary>
        /// Default for Port, and the initial value of the endpoint base's port field.
        /// </summary>
        public static readonly int PORT = 10001;

        /// <summary>
        /// Where IDENTIFY and CONFIGURE go: the units' discovery port on the broadcast address.
        /// </summary>
        public int Port { get; set; } = PORT;
        public IPAddress BroadcastAddress { get; set; } = IPAddress.Broadcast;

        private readonly DeviceEndpoint _endpoint;
        /// <summary>
        /// Devices waiting to be merged into the application's device list; the receiver adds one
        /// for every accepted answer and the poller adds each device that missed a window.
        /// </summary>
        private readonly AsyncProducerConsumerCollection<DeviceInfo> _polledDevices = new AsyncProducerConsumerCollection<DeviceInfo>();
        /// <summary>
        /// Devices that answered during the current response window; the poller drains it with
        /// TakeAll after each window.
        /// </summary>
        private readonly AsyncProducerConsumerCollection<DeviceInfo> _deviceDiscoveryQueue = new AsyncProducerConsumerCollection<DeviceInfo>();
        private Thread _receiver;
        private Thread _poller;
        /// <summary>
        /// The current idle-wait thread, or null; RequestDeviceScan and StopDeviceManagement
        /// interrupt it to cut the wait short.
        /// </summary>
        private Thread _PollIntervalWaitThread;
        /// <summary>
        /// Set by RequestDeviceScan and cleared at the start of each poll cycle; if it is set by
        /// the end of a window, the poller broadcasts again at once without notifying or waiting.
        /// </summary>
        private bool _RequestDeviceScan;
        private bool _isRunning = true;
        private bool _DeviceManagementStarted;
        /// <summary>
        /// The poller sleeps this long after each IDENTIFY before collecting answers and, unless a
        /// scan was requested, then waits IDENTIFY_POST_RESPONSE_WINDOW_INTERVAL more, so an idle
        /// cycle takes about 8 seconds.
        /// </summary>
        private static readonly int IDENTIFY_RESPONSE_WINDOW = 4000; // 4 seconds
        private static readonly int IDENTIFY_POST_RESPONSE_WINDOW_INTERVAL = 4000; // 4 seconds

        public DeviceDiscoveryManager()
        {
            // DeviceEndpoint binds its sockets on construction; BeginDeviceManagement calls
            // SetUpUDPClients again, which replaces the list.
            _endpoint = new DeviceEndpoint(this);
        }

        /// <summary>
        /// Start the refresh process for the devices list
        /// </summary>
        public void BeginDeviceManagement()
        {
            // A second call starts no new threads; it only asks the running poller for an
            // immediate scan.
            if (_DeviceManagementStarted)
            {
                RequestDeviceScan();
                return;
            }

            _DeviceManagementStarted = true;
            _isRunning = true;

            // Rebuilds the socket list, so a restart after StopDeviceManagement (which closed the
            // previous sockets) has open ones to listen and send on.
            _endpoint.SetUpUDPClients();

            _receiver = new Thread(() =>
            {
                _endpoint.runMessageLoop();
            });

            _poller = new Thread(() =>
            {
                var identifyMessage = UdpDiscoveryMessageFactory.CreateIdentifyMessage();

                // The IDENTIFY message and recipient are built once and reused every cycle, so
                // changes to Port or BroadcastAddress after start do not reach the poller.
                IPEndPoint recipient = new IPEndPoint(BroadcastAddress, Port);
                // Keeps track of the responses of devices during the broadcast interval
                System.Collections.Generic.List<DeviceInfo> checkedDevices = new System.Collections.Generic.List<DeviceInfo>();
                try
                {
                while (_isRunning)
                {
                    // Cleared before the broadcast, so only requests made during this cycle skip
                    // the idle wait.
                    _RequestDeviceScan = false;

                    // Inform the UI layer that a device scan has just started
                    this.DeviceScanInProgress = true;

                    _endpoint.SendMessage(identifyMessage, recipient);

                    // broadcast identify every 4 seconds until user requests device
                    Thread.Sleep(IDENTIFY_RESPONSE_WINDOW);

                    System.Collections.Generic.List<DeviceInfo> recentDevices = _deviceDiscoveryQueue.TakeAll();

                    // Every device from the previous cycle that did not answer this time is
                    // carried into the new list. A device seen once therefore stays tracked and is
                    // re-sent to _polledDevices every cycle it stays silent. Example with
                    // MaxUnansweredBroadcasts at 1: a device whose count is 0 misses one window,
                    // its count becomes 1 and it is marked Offline.
                    foreach (DeviceInfo oldDevice in checkedDevices)
                    {
                        // verify recentDevices contains oldDevice
                        DeviceInfo newDevice = LookupDevice(recentDevices, oldDevice.SerialNumber);
                        if (newDevice == null)
                        {
                            // You've missed multiple consecutive broadcasts from the device. Mark this device as Offline
                            if (++oldDevice.UnansweredBroadcastsCount >= MaxUnansweredBroadcasts)
                                oldDevice.ConnectionState = ConnectionStates.Offline;

                            // Passed true even while the count is still below the limit, so an
                            // awaited loss of presence is recognised on the first missed window.
                            CheckFirmwareUpdateStatus(oldDevice, true);

                            recentDevices.Add(oldDevice);
                            _polledDevices.Add(oldDevice);
                        }
                    }

                    // This cycle's list, including carried-over silent devices, becomes the
                    // baseline for the next comparison.
                    checkedDevices = recentDevices;
                    
                    // If the user hasn't called RequestDeviceScan while
                    // we were polling, then continue polling until he does
                    if (!_RequestDeviceScan)
                    {
                        // Mark the end of the device scan
                        this.DeviceScanInProgress = false;

                        // Handlers run synchronously on the poller thread.
                        NotifyDevicedDiscoveryEnded();

                        // The idle wait runs on its own thread so RequestDeviceScan can interrupt
                        // just the wait; interrupting the poller itself would end its loop through
                        // the outer catch.
                        _PollIntervalWaitThread = new Thread(() =>
                        {
                            try
                            {
                                Thread.Sleep(IDENTIFY_POST_RESPONSE_WINDOW_INTERVAL);
                            }
                            catch (System.Threading.ThreadInterruptedException) { }
                        });

                        try
                        {
                            _PollIntervalWaitThread.IsBackground = true;
                            _PollIntervalWaitThread.Name = "Device Discovery Poll-Wait";
                            _PollIntervalWaitThread.Start();
                            // Blocks the poller until the wait ends, either after the interval or
                            // by interruption.
                            _PollIntervalWaitThread.Join();
                            _PollIntervalWaitThread = null;
                        }
                        catch (System.NullReferenceException) { }
                    }
                }
                }
                // StopDeviceManagement interrupts the poller's sleep to end it.
                catch (ThreadInterruptedException) { }
            });

            _receiver.IsBackground = true;
            _receiver.Name = "Device Discovery Receiver";

            _poller.IsBackground = true;
            _poller.Name = "Device Discovery Poller";

            _receiver.Start();
            // Gives the receiver thread time to enter its message loop before the first IDENTIFY
            // goes out.
            Thread.Sleep(500);
            _poller.Start();

            // Not awaited: this method returns while the consumer loop carries on from its first
            // await.
            PollAndUpdateDeviceCollectionAsync();
        }

        public void StopDeviceManagement()
        {
            // Cleared first, so the poller and receive loops see the stop once their blocking
            // calls are broken below.
            _isRunning = false;
            _DeviceManagementStarted = false;
            // Closing the sockets breaks the receiver's blocking Receive calls.
            _endpoint.StopMessageLoop();
            Thread PollIntervalWaitThreadReference = _PollIntervalWaitThread;
            if (PollIntervalWaitThreadReference != null)
                PollIntervalWaitThreadReference.Interrupt();
            // The receiver ends once its sockets are closed.
            _receiver = null;
            // Interrupting the poller, whether it is asleep in the response window or joined on
            // the wait thread, throws ThreadInterruptedException into it and ends its loop.
            if(_poller != null) _poller.Interrupt();
            _poller = null;
        }

        /// <summary>
        /// Called from the receiver thread for each accepted I_AM_HERE answer.
        /// </summary>
        public void AddDeviceDiscovery(DeviceInfo cdi)
        {
            _deviceDiscoveryQueue.Add(cdi);
        }

        public void AddPolledDevices(DeviceInfo cdi)
        {
            _polledDevices.Add(cdi);
        }

        /// <summary>
        /// Signifies that a device scan has just ended
        /// </summary>
        public event EventHandler DeviceDiscoveryEnded;

        private void NotifyDevicedDiscoveryEnded()
        {
            // Copying the delegate first means a handler removed on another thread cannot leave a
            // null between the check and the call.
            var handler = DeviceDiscoveryEnded;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private async void PollAndUpdateDeviceCollectionAsync()
        {
            while (_isRunning)
            {
                // Waits asynchronously for the next device; the loop condition is checked again
                // only after an item arrives.
                DeviceInfo recentDevice = await _polledDevices.Take();

                // Resolved through the MvvmCross IoC container for every item; Devices is searched
                // with LookupDevice, so it must be an IList<DeviceInfo>.
                var appService = Mvx.IoCProvider.Resolve<IApplicationService>();
                DeviceInfo foundDevice = LookupDevice(appService.Devices, recentDevice.SerialNumber);
                if (foundDevice == null)
                {
                    // A first sighting adds the received object itself, so later entries with the
                    // same serial update this instance.
                    appService.Devices.Add(recentDevice);
                }
                else
                {
                    // The update state is saved and restored, and only CheckFirmwareUpdateStatus
                    // moves it forward.
                    var firmwareUpdateState = foundDevice.FirmwareUpdateState;
                    foundDevice.UpdateFrom(recentDevice);
                    foundDevice.FirmwareUpdateState = firmwareUpdateState;

                    // Offline here only when the poller marked the device so after missed windows;
                    // the receiver always queues answers as Online.
                    CheckFirmwareUpdateStatus(foundDevice, (recentDevice.ConnectionState == ConnectionStates.Offline));
                }
            }
        }

        /// <summary>
        /// Awaiting loss of presence becomes awaiting its return when the device goes offline, and
        /// that becomes not updating when it comes back; every other state is left unchanged.
        /// </summary>
        private void CheckFirmwareUpdateStatus(DeviceInfo cdi, bool itIsOffline)
        {
            var NextFirmwareUpdateState = cdi.FirmwareUpdateState;

            if(NextFirmwareUpdateState == FirmwareUpdateStatus.AwaitingLossOfPresence)
            {
                if(itIsOffline)
                {
                    NextFirmwareUpdateState = FirmwareUpdateStatus.AwaitingReturnOfPresence;
                }
            }
            else if(NextFirmwareUpdateState == FirmwareUpdateStatus.AwaitingReturnOfPresence)
            {
                if(!itIsOffline)
                {
                    NextFirmwareUpdateState = FirmwareUpdateStatus.NotUpdating;
                }
            }

            cdi.FirmwareUpdateState = NextFirmwareUpdateState;
        }

        /// <summary>
        /// Linear search by exact, case-sensitive serial number; returns the first match, or null
        /// when nothing matches or the list is empty.
        /// </summary>
        private static DeviceInfo LookupDevice(IList<DeviceInfo> list, string serialNumber)
        {
            foreach (var device in list)
            {
                if (device.SerialNumber.Equals(serialNumber))
                    return device;
            }

            return null;
        }

        public void ConfigureDevice(DeviceInfo devInfo)
        {
            // Null is rejected before any state changes.
            if (devInfo == null)
            {
                throw new ArgumentException("devInfo cannot be null");
            }

            // since we're configuring this device we know its online
            devInfo.ConnectionState = ConnectionStates.ConfiguringNetwork;

            // Sockets and threads are started first so there are sockets to send the CONFIGURE on.
            if (!_DeviceManagementStarted)
                BeginDeviceManagement();

            // CONFIGURE goes to the broadcast endpoint, like IDENTIFY, rather than to the device's
            // own address, with the device's details carried in the message.
            _endpoint.SendMessage(new UdpDiscoveryCalicoV1Message(UdpDiscoveryMessage.CommandCode.CONFIGURE, devInfo),
                new IPEndPoint(BroadcastAddress, Port));
        }

        public void RequestDeviceScan()
        {
            if (!_DeviceManagementStarted)
                BeginDeviceManagement();
            // Setting the flag during a response window makes the poller broadcast again right
            // after it; interrupting the wait thread covers a call made during the idle wait.
            _RequestDeviceScan = true;
            Thread PollIntervalWaitThreadReference = _PollIntervalWaitThread;
            if (PollIntervalWaitThreadReference != null)
                PollIntervalWaitThreadReference.Interrupt();
        }
    }
}
