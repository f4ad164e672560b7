/*
 * Polls the sensor properties of every populated slot, one pass every ten seconds, until stopped.
 * Start launches StartAsync without awaiting it. Each pass runs inside a DeviceBatchChanges batch
 * and walks the slots in order, asking the device to update each property. Stop clears
 * ShouldPollSlots and cancels the current token source. Pause records whether polling was wanted
 * so that Resume can restart it, while Disconnected drops that record. Each loop keeps its own
 * token source and changes the shared _cts and IsPollingSlots only while _cts still points to it,
 * so a stale loop cannot undo a newer one.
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
    /// Controller to poll slot properties at regular interval
    /// </summary>
    public class MonitoringSlotController : ControllerBase, IMonitoringSlotController
    {
        //--------------------------------------------------------------------------------------------------------
        // Methods
        //--------------------------------------------------------------------------------------------------------
        public void Pause()
        {
            // This must be read before Stop runs, because Stop sets ShouldPollSlots to false.
            WasPollingSlots = ShouldPollSlots;
            Stop();
        }


        public void Disconnected()
        {
            // Clearing the flag means a later Resume does not restart polling after a disconnect.
            WasPollingSlots = false;
            Stop();
        }
    
        public void Resume()
        {
            // For example, a Pause during polling sets WasPollingSlots to true and Resume calls
            // Start, while a Pause with polling already stopped makes Resume do nothing.
            if (WasPollingSlots)
            {
                Start();
            }
        }

        public bool WasPollingSlots
        {
            get;
            set;
        }

        public bool ShouldPollSlots
        {
            get;
            set;
        }

        public bool IsPollingSlots
        {
            get;
            set;
        }

        public void Start()
        {
            // The caller returns at once while the loop keeps running in the background until it
            // is stopped or cancelled.
            StartAsync().Forget();
        }

        /// <summary>
        /// The delay begins after a pass finishes, so passes start about 10,000 ms plus the pass
        /// duration apart.
        /// </summary>
        readonly int _pollDelayMS = 10000; // one cycle every X milliseconds

        /// <summary>
        /// StartAsync raises this by one and Stop lowers it while it is positive; in this class it
        /// only feeds trace output.
        /// </summary>
        private int _pollingSlotsCount = 0;

        private CancellationTokenSource _cts;

        public async Task StartAsync()
        {
            MvxOldLog.TaggedTrace("pol", "StartPollingSlotsAsync cts created " + _pollingSlotsCount);

            // Stopping cancels the old loop's token. Stop also clears ShouldPollSlots, but the
            // lines below set it back to true, so the old loop ends through its cancelled token
            // and not through its loop condition.
            if (_cts is not null)
            {
                Stop();
            }

            // Make sure that the token used remains always the same that was used to start
            var newCTS = _cts = new CancellationTokenSource();

            // For example, calling Start twice brings the count to 1, then the second Start's Stop
            // lowers it to 0, and the increment here raises it to 1 again.
            _pollingSlotsCount++;
            ShouldPollSlots = true;
            IsPollingSlots = true;
            try
            {
                MvxOldLog.TaggedTrace("pol", "StartPollingSlotsAsync " + _pollingSlotsCount);

                try
                {
                    while (ShouldPollSlots)
                    {
                        MvxOldLog.TaggedTrace("pol", "StartPollingSlotsAsync begin " + _pollingSlotsCount);

                        newCTS.Token.ThrowIfCancellationRequested();

                        await new DeviceBatchChanges(Device).Batch(async () =>
                        {
                            await UpdateSlotsAsync(newCTS.Token);
                        });

                        MvxOldLog.TaggedTrace("pol", "StartPollingSlotsAsync end " + _pollingSlotsCount);

                        // The delay watches the token, so a Stop during the wait throws
                        // OperationCanceledException at once instead of waiting out the full ten
                        // seconds.
                        await Task.Delay(_pollDelayMS, newCTS.Token);
                    }
                }
                finally
                {
                    MvxOldLog.TaggedTrace("pol", "StartPollingSlotsAsync stopped " + _pollingSlotsCount);
                    // This runs on every exit, including cancellation and errors, so
                    // IsPollingSlots never stays true after the loop ends; a newer loop keeps its own value.
                    if (_cts == newCTS)
                    {
                        IsPollingSlots = false;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                MvxOldLog.TaggedTrace("pol", "StartPollingSlotsAsync cancelled " + _pollingSlotsCount);
                // A loop that was cancelled because a newer one replaced it fails this check, so
                // it leaves the newer loop's flag and counter alone.
                if (_cts == newCTS)
                {
                    Stop();
                }
            }
            finally
            {
                MvxOldLog.TaggedTrace("pol", "StartPollingSlotsAsync cts = null " + _pollingSlotsCount);
                // Only the loop that owns the current token source clears the field, so a newer
                // loop's source survives this cleanup.
                if (_cts == newCTS)
                {
                    _cts = null;
                }
            }
        }

        public void Stop()
        {
            MvxOldLog.TaggedTrace("pol", "StopPollingSlots " + _pollingSlotsCount);
            ShouldPollSlots = false;
            // With no loop running, _cts is null and the cancel is skipped.
            _cts?.Cancel();
            if (_pollingSlotsCount > 0)
            {
                MvxOldLog.TaggedTrace("pol", "StopPollingSlots subtracted 1 from count " + _pollingSlotsCount);
                --_pollingSlotsCount;
                if (_pollingSlotsCount == 0)
                {
                    MvxOldLog.TaggedTrace("pol", "StopPollingSlots no more polling required " + _pollingSlotsCount);
                }
            }
        }

        public async Task UpdateSlotsAsync(CancellationToken ct)
        {
            foreach (var slot in Device.Configuration.Slots)
            {
                // Checking before each slot lets a cancellation take effect between slots.
                ct.ThrowIfCancellationRequested();
                await UpdateSlotSensorsAsync(slot, ct);
            }
        }

        public async Task UpdateSlotSensorsAsync(Slot slot, CancellationToken ct)
        {
            // Slots can be populated or empty; empty slots hold a NoCard
            if (slot.Card is NoCard)
            {
                return;
            }

            foreach (var sensor in slot.Carddata.GetUpdatePollingProperties())
            {
                ct.ThrowIfCancellationRequested();
                // The token is not passed into the update, so an update that has already started
                // runs to completion, and cancellation is noticed before the next property.
                await UpdatePropertyAsync(sensor.Item, sensor.PropertyName);
            }
        }

        public Task UpdatePropertyAsync(DeviceModel obj, string property)
        {
            return Device.UpdatePropertyAsync(obj, obj.FullName, property);
        }
    }
}
