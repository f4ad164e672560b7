using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Panther.Core.Extensions;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
    public class MonitoringChannelController : ControllerBase, IMonitoringChannelController
    {
        private int _pollingSlotsCount;

        private CancellationTokenSource _cts;

        public void Pause()
        {
            // Records the state before Stop clears ShouldPollSlots.
            this.WasPollingSlots = ShouldPollSlots;

            Stop();
        }

        public void Disconnected()
        {
            this.WasPollingSlots = false;

            Stop();
        }

        public void Resume()
        {
            // Restarts only if polling was on at Pause; the task is not awaited.
            if(this.WasPollingSlots)
            {
                this.StartAsync().Forget();
            }
        }

		/// <summary>
		/// Gets or sets a boolean value that indicates that slot properties were being actively polled.
		/// </summary>
		/// <value><c>true</c> if was polling slots; otherwise, <c>false</c>.</value>
		public bool WasPollingSlots { get; set; }

		/// <summary>
		/// Gets or sets a boolean value that indicates that slot properties should be actively polled.
		/// </summary>
		/// <value><c>true</c> if should poll slots; otherwise, <c>false</c>.</value>
		public bool ShouldPollSlots { get; set; }

		/// <summary>
		/// Gets or sets a boolean value that indicates that slot properties are being actively polled.
		/// </summary>
		/// <value><c>true</c> if is polling slots; otherwise, <c>false</c>.</value>
		public bool IsPollingSlots { get; set; }

		public void Start()
        {
			StartAsync().Forget();
        }

		public async Task StartAsync()
        {
            MvvmCross.MvxOldLog.TaggedTrace("pol", $"StartPollingSlotsAsync cts created {this._pollingSlotsCount}");

            // A running loop is cancelled first so only one loop holds the current token source.
            if(this._cts != null)
            {
                Stop();
            }

            var cts = new CancellationTokenSource();
            this._cts = cts;
            // Each start adds one and each Stop takes one away, never going below zero.
            this._pollingSlotsCount++;
            this.ShouldPollSlots = true;
            this.IsPollingSlots = true;

            try
            {
                try
                {
                    MvvmCross.MvxOldLog.TaggedTrace("pol", $"StartPollingSlotsAsync {this._pollingSlotsCount}");

                    try
                    {
                        while (this.ShouldPollSlots)
                        {
                            MvvmCross.MvxOldLog.TaggedTrace("pol", $"StartPollingSlotsAsync begin {this._pollingSlotsCount}");

                            // Also catches a Stop that came between the delay ending and this
                            // pass.
                            cts.Token.ThrowIfCancellationRequested();

                            await this.UpdateSlotsAsync(cts.Token);

                            MvvmCross.MvxOldLog.TaggedTrace("pol", $"StartPollingSlotsAsync end {this._pollingSlotsCount}");

                            // Five second wait; cancelling the token ends it at once with
                            // OperationCanceledException.
                            await Task.Delay(5000, cts.Token);
                        }
                    }
                    finally
                    {
                        MvvmCross.MvxOldLog.TaggedTrace("pol", $"StartPollingSlotsAsync stopped {this._pollingSlotsCount}");
                        // A loop replaced by a newer start leaves the newer loop's flag alone.
                        if (this._cts == cts)
                        {
                            this.IsPollingSlots = false;
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    MvvmCross.MvxOldLog.TaggedTrace("pol", $"StartPollingSlotsAsync cancelled {this._pollingSlotsCount}");

                    // Stop is called again on cancellation, so the count can fall twice for one
                    // start; zero is its floor. A loop replaced by a newer start leaves it alone.
                    if (this._cts == cts)
                    {
                        this.Stop();
                    }
                }
            }
            finally
            {
                MvvmCross.MvxOldLog.TaggedTrace("pol", $"StartPollingSlotsAsync cts = null {this._pollingSlotsCount}");

                // Clears the field only if a newer start has not replaced it, so a later loop
                // keeps its token source.
                if (this._cts == cts)
                {
                    this._cts = null;
                }
            }
        }

        public void Stop()
        {
            MvvmCross.MvxOldLog.TaggedTrace("pol", $"StopPollingSlots {this._pollingSlotsCount}");

            // Cleared before cancelling so a loop past its token check still leaves at the while
            // test.
            this.ShouldPollSlots = false;

            this._cts?.Cancel();

            if (this._pollingSlotsCount > 0)
            {
                MvvmCross.MvxOldLog.TaggedTrace("pol", $"StopPollingSlots subtracted 1 from count {this._pollingSlotsCount}");

                this._pollingSlotsCount--;

                if (this._pollingSlotsCount == 0)
                {
                    MvvmCross.MvxOldLog.TaggedTrace("pol", $"StopPollingSlots no more polling required {this._pollingSlotsCount}");
                }
            }
        }

        public async Task UpdateSlotsAsync(CancellationToken ct)
        {
            foreach (var slot in this.Device.Configuration.Slots)
            {
				ct.ThrowIfCancellationRequested();

                foreach (var connector in slot.Card.GetConnectors())
                {
                    ct.ThrowIfCancellationRequested();

                    // Connectors are updated one at a time in slot order; a failure stops the
                    // whole pass.
                    await this.UpdateConnectorAsync(connector, ct);
                }

            }
        }

        public async Task UpdateConnectorAsync(Connector connector, CancellationToken ct)
        {
            foreach(var item in connector.GetUpdatePollingProperties())
            {
                ct.ThrowIfCancellationRequested();

                // Cancellation is checked only between properties; a property update already
                // started is not given the token.
                await UpdatePropertyAsync(item.Item, item.PropertyName);
            }
        }

        public Task UpdatePropertyAsync(DeviceModel obj, string property)
        {
            return this.Device.UpdatePropertyAsync(obj, obj.FullName, property);
        }
    }
}
