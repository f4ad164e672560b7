/*
 * Polls the system-settings properties on a ten-second cycle, with the same start, stop, pause and
 * resume handling that the slot poller uses. StartAsync is started without being awaited and
 * repeats a batched pass over SystemSettings' polling properties, then waits. Stop clears
 * ShouldPollSystem and cancels the active token source. Pause keeps ShouldPollSystem in
 * WasPollingSystem for Resume, and Disconnected clears it. Each loop compares _cts against its own
 * source before it resets IsPollingSystem or _cts, so a superseded loop cannot reset shared state
 * that a newer loop owns.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Scoping;
using Panther.Core.Extensions;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Controller to poll system properties at regular interval
    /// </summary>
    public class MonitoringSystemController : ControllerBase, IMonitoringSystemController
    {
        //--------------------------------------------------------------------------------------------------------
        // Methods
        //--------------------------------------------------------------------------------------------------------
        public void Pause()
        {
            // The intent is captured before Stop sets ShouldPollSystem to false.
            WasPollingSystem = ShouldPollSystem;
            Stop();
        }


        public void Disconnected()
        {
            // After a disconnect, Resume will not restart polling until Start is called again.
            WasPollingSystem = false;
            Stop();
        }
    
        public void Resume()
        {
            // Only a Pause that happened while polling was wanted leads to a restart here.
            if (WasPollingSystem)
            {
                Start();
            }
        }

        public bool WasPollingSystem
        {
            get;
            set;
        }

        public bool ShouldPollSystem
        {
            get;
            set;
        }

        public bool IsPollingSystem
        {
            get;
            set;
        }

        public void Start()
        {
            // Returns immediately, and the polling loop continues without being awaited.
            StartAsync().Forget();
        }

        /// <summary>
        /// The wait follows each pass, so the cycle length is the pass time plus 10,000 ms.
        /// </summary>
        readonly int _pollDelayMS = 10000; // one cycle every X milliseconds

        /// <summary>
        /// This counter is incremented per StartAsync and decremented per Stop while above zero,
        /// and it appears only in trace messages.
        /// </summary>
        int _pollingSystemCount = 0;

        CancellationTokenSource _cts;

        public async Task StartAsync()
        {
            MvxOldLog.TaggedTrace("pol", "StartPollingSystemAsync cts created " + _pollingSystemCount);

            if (_cts is not null)
            {
                // Cancels any earlier loop's token so that it exits, because the shared flag is
                // set back to true just below.
                Stop();
            }

            // Make sure that the token used remains always the same that was used to start
            var newCTS = _cts = new CancellationTokenSource();

            _pollingSystemCount++;
            ShouldPollSystem = true;
            IsPollingSystem = true;
            try
            {
                MvxOldLog.TaggedTrace("pol", "StartPollingSystemAsync " + _pollingSystemCount);

                try
                {
                    // Stop sets this flag to false and also cancels the token, so the loop ends
                    // through whichever it reaches first.
                    while (ShouldPollSystem)
                    {
                        MvxOldLog.TaggedTrace("pol", "StartPollingSystemAsync begin " + _pollingSystemCount);

                        newCTS.Token.ThrowIfCancellationRequested();

                        // The whole pass over the system properties runs inside one
                        // DeviceBatchChanges batch.
                        await new DeviceBatchChanges(Device).Batch(async () =>
                        {
                            await UpdateSystemAsync(newCTS.Token);
                        });

                        MvxOldLog.TaggedTrace("pol", "StartPollingSystemAsync end " + _pollingSystemCount);

                        // A cancellation during this wait ends the loop right away through
                        // OperationCanceledException.
                        await Task.Delay(_pollDelayMS, newCTS.Token);
                    }
                }
                finally
                {
                    MvxOldLog.TaggedTrace("pol", "StartPollingSystemAsync stopped " + _pollingSystemCount);
                    // This runs on every exit, so IsPollingSystem never stays true after the loop
                    // ends; a newer loop keeps its own value.
                    if (_cts == newCTS)
                    {
                        IsPollingSystem = false;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                MvxOldLog.TaggedTrace("pol", "StartPollingSystemAsync cancelled " + _pollingSystemCount);
                // Only the loop that still owns _cts runs Stop, so cancelling a replaced loop does
                // not stop its successor.
                if (_cts == newCTS)
                {
                    Stop();
                }
            }
            finally
            {
                MvxOldLog.TaggedTrace("pol", "StartPollingSystemAsync cts = null " + _pollingSystemCount);
                // This keeps a newer loop's token source in place when an older loop finishes.
                if (_cts == newCTS)
                {
                    _cts = null;
                }
            }
        }

        public void Stop()
        {
            MvxOldLog.TaggedTrace("pol", "StopPollingSystem " + _pollingSystemCount);
            ShouldPollSystem = false;
            _cts?.Cancel();
            if (_pollingSystemCount > 0)
            {
                MvxOldLog.TaggedTrace("pol", "StopPollingSystem subtracted 1 from count " + _pollingSystemCount);
                --_pollingSystemCount;
                if (_pollingSystemCount == 0)
                {
                    MvxOldLog.TaggedTrace("pol", "StopPollingSystem no more polling required " + _pollingSystemCount);
                }
            }
        }

        public async Task UpdateSystemAsync(CancellationToken ct)
        {
            foreach (var sensor in Device.Configuration.SystemSettings.GetUpdatePollingProperties())
            {
                // The token is checked before each property, and an update in progress is not
                // interrupted.
                ct.ThrowIfCancellationRequested();
                await UpdatePropertyAsync(sensor.Item, sensor.PropertyName);
            }
        }

        public Task UpdatePropertyAsync(DeviceModel obj, string property)
        {
            // The model, its FullName and the property name are handed to the device to refresh
            // that one value.
            return Device.UpdatePropertyAsync(obj, obj.FullName, property);
        }
    }
}
