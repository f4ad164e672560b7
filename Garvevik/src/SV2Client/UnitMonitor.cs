/*
 * Holds a concurrent map of immutable unit snapshots keyed by serial number. Once StartAsync runs,
 * a background loop polls every unit in rounds. Each poll sends the marks of the context already
 * held and merges the parts that come back over the old ones. It swaps in a new snapshot only when
 * the marks or the responsiveness changed, using compare-and-swap so that a unit removed or
 * re-added meanwhile is not overwritten. Adds, removals, changes and the start or stop of polling
 * go synchronously to the registered progress handlers, on the thread that caused them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Garvevik.Types;
using Garvevik.WebServiceModel;

namespace SV2Client
{
    /// <summary>
    /// Keeps the units added by address and, while monitoring, polls each of them with a
    /// ContextRequest. The request carries the marks of the context already held; the unit sends
    /// back only the parts (info, settings, statistics) whose mark moved, and always its general
    /// data with the current marks. Every change is reported to the registered progress handlers.
    /// </summary>
    public class UnitMonitor : IDisposable
    {
        private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(1);

        private readonly UnitConnection _connection;
        /// <summary>
        /// Keyed by serial number, so adding a second address for the same unit replaces the first
        /// entry.
        /// </summary>
        private readonly ConcurrentDictionary<string, UnitSnapshot> _units = new ConcurrentDictionary<string, UnitSnapshot>();
        /// <summary>
        /// Guarded by locking the list itself. Report copies it under that lock, so handlers can
        /// register or unregister while a report is running.
        /// </summary>
        private readonly List<IProgress<UnitProgressSnapshot>> _progress = new List<IProgress<UnitProgressSnapshot>>();
        private readonly object _pollingLock = new object();
        /// <summary>
        /// Both fields are null while not polling. _pollingLock makes them change together.
        /// </summary>
        private CancellationTokenSource _pollingCancel;
        private Task _polling;

        internal UnitMonitor(UnitConnection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// Returns a copy, so callers can enumerate it while polls replace entries.
        /// </summary>
        public IEnumerable<UnitSnapshot> Units => _units.Values.ToList();

        public void RegisterProgress(IProgress<UnitProgressSnapshot> progress)
        {
            lock (_progress)
            {
                _progress.Add(progress);
            }
        }

        public void UnregisterProgress(IProgress<UnitProgressSnapshot> progress)
        {
            lock (_progress)
            {
                _progress.Remove(progress);
            }
        }

        /// <summary>
        /// Asks the unit at uri for its whole context; a unit that answers is kept under its serial
        /// number. False when nothing answers there.
        /// </summary>
        public async Task<bool> TryAddUnitAsync(UnitURN urn, Uri uri, CancellationToken ct)
        {
            ContextData context;
            try
            {
                // With no known context, every mark is sent as 0.
                context = await RequestContextAsync(uri, null, ct);
            }
            catch (Exception) when (!ct.IsCancellationRequested)
            {
                // Any failure other than cancellation means no unit answered. A cancellation of ct
                // still propagates as an exception.
                return false;
            }

            // An answer without info has no serial number to key the unit by.
            if (context.Info == null)
            {
                return false;
            }

            var snapshot = new UnitSnapshot
            {
                Uuid = context.Info.SerialNumber,
                Uri = uri,
                Urn = urn,
                Capabilities = CapabilitiesOf(context.Info),
                Context = context,
                IsPresent = true,
                Responsiveness = UnitResponsiveness.Responsive
            };
            // TryAdd fails when the serial number is already known. The entry is then overwritten
            // and only Updated is reported, not Added.
            var added = _units.TryAdd(snapshot.Uuid, snapshot);
            if (added)
            {
                Report(UnitSnapshotProgressType.Added, snapshot);
            }
            else
            {
                _units[snapshot.Uuid] = snapshot;
            }

            // Updated is sent in both cases. Polled goes to a new unit only while the loop runs,
            // matching what StartAsync sent for the units it found.
            Report(UnitSnapshotProgressType.Updated, snapshot);
            if (added && IsPolling)
            {
                Report(UnitSnapshotProgressType.Polled, snapshot);
            }

            return true;
        }

        public Task RemoveUnitAsync(string uuid, CancellationToken ct)
        {
            if (_units.TryRemove(uuid, out var snapshot))
            {
                // Handlers get a copy marked not present. A poll already running for this unit
                // fails its TryUpdate and reports nothing.
                Report(UnitSnapshotProgressType.Removed, snapshot with { IsPresent = false });
            }

            return Task.CompletedTask;
        }

        private bool IsPolling
        {
            get
            {
                lock (_pollingLock)
                {
                    return _polling != null;
                }
            }
        }

        internal Task StartAsync(CancellationToken ct)
        {
            // The token is checked only here. The loop runs on its own cancellation source.
            ct.ThrowIfCancellationRequested();
            lock (_pollingLock)
            {
                // Starting again while already polling does nothing and reports nothing.
                if (_polling != null)
                {
                    return Task.CompletedTask;
                }

                _pollingCancel = new CancellationTokenSource();
                var token = _pollingCancel.Token;
                _polling = Task.Run(() => PollLoopAsync(token));
            }

            // Reported outside the lock. Units added after this point get Polled from
            // TryAddUnitAsync instead.
            foreach (var unit in _units.Values)
            {
                Report(UnitSnapshotProgressType.Polled, unit);
            }

            return Task.CompletedTask;
        }

        internal async Task StopAsync(CancellationToken ct)
        {
            Task polling;
            CancellationTokenSource pollingCancel;
            lock (_pollingLock)
            {
                // The fields are cleared under the lock before the await, so a StartAsync that
                // runs during this stop can begin a new loop with a fresh source.
                polling = _polling;
                pollingCancel = _pollingCancel;
                _polling = null;
                _pollingCancel = null;
            }

            if (polling == null)
            {
                return;
            }

            pollingCancel.Cancel();
            // If ct fires first, this throws: the loop still ends on its own, but Depolled is not
            // reported.
            await polling.WaitAsync(ct);
            pollingCancel.Dispose();

            foreach (var unit in _units.Values)
            {
                Report(UnitSnapshotProgressType.Depolled, unit);
            }
        }

        private async Task PollLoopAsync(CancellationToken ct)
        {
            try
            {
                while (true)
                {
                    // Each round polls, in parallel, the units present when it begins and waits
                    // for the slowest. The gap between rounds is therefore one second plus the
                    // longest poll, which can be as long as the ten-second HTTP timeout.
                    await Task.WhenAll(_units.Values.Select(unit => PollAsync(unit, ct)));
                    // Cancellation during a poll or this delay ends the loop quietly through the
                    // filter below.
                    await Task.Delay(PollInterval, ct);
                }
            }
            catch (Exception) when (ct.IsCancellationRequested)
            {
            }
        }

        /// <summary>
        /// Replaces the unit's snapshot when its marks moved or its responsiveness changed. A unit
        /// removed meanwhile stays removed.
        /// </summary>
        private async Task PollAsync(UnitSnapshot snapshot, CancellationToken ct)
        {
            // Context is typed object on the snapshot, and anything other than ContextData counts
            // as nothing known.
            var known = snapshot.Context as ContextData;
            UnitSnapshot next;
            try
            {
                var context = await RequestContextAsync(snapshot.Uri, known, ct);
                // A responsive unit with unchanged marks keeps its snapshot. A unit that was
                // Unknown or Unresponsive is always replaced, even when the marks match.
                if (snapshot.Responsiveness == UnitResponsiveness.Responsive && SameMarks(known?.General, context.General))
                {
                    return;
                }

                next = snapshot with
                {
                    Capabilities = CapabilitiesOf(context.Info),
                    Context = context,
                    Responsiveness = UnitResponsiveness.Responsive
                };
            }
            catch (Exception) when (!ct.IsCancellationRequested)
            {
                // Repeated failures stay silent, so only the first failure after any other state
                // is reported.
                if (snapshot.Responsiveness == UnitResponsiveness.Unresponsive)
                {
                    return;
                }

                next = snapshot with { Responsiveness = UnitResponsiveness.Unresponsive };
            }

            // Compares against the snapshot this poll started from. If the unit was removed or
            // replaced meanwhile, the result is dropped.
            if (_units.TryUpdate(snapshot.Uuid, next, snapshot))
            {
                Report(UnitSnapshotProgressType.Updated, next);
            }
        }

        /// <summary>
        /// The parts the unit did not resend are taken from the context already held.
        /// </summary>
        private async Task<ContextData> RequestContextAsync(Uri uri, ContextData known, CancellationToken ct)
        {
            // With no known context or no general data, each mark is 0, which asks for every part.
            var general = known?.General;
            var request = new ContextRequest
            {
                InfoMark = general?.InfoMark ?? 0,
                SettingsMark = general?.SettingsMark ?? 0,
                StatisticsMark = general?.StatisticsMark ?? 0,
                BootMark = general?.BootMark ?? 0,
                GeneralMark = general?.GeneralMark ?? 0
            };
            var response = await _connection.PostAsync<ContextRequestResponse>(uri, request, ct);
            var fresh = response.ContextData;
            if (fresh?.General == null)
            {
                // Callers' catch blocks treat this as an unresponsive unit or a failed add.
                throw new InvalidDataException("The unit answered without its context.");
            }

            // For example, if only the settings mark moved, fresh carries Settings and General,
            // while Info and Statistics come from known. General is always the fresh one.
            return new ContextData
            {
                Info = fresh.Info ?? known?.Info,
                Settings = fresh.Settings ?? known?.Settings,
                General = fresh.General,
                Statistics = fresh.Statistics ?? known?.Statistics
            };
        }

        /// <summary>
        /// A null known means "changed", so a snapshot without context counts as changed. A
        /// difference in any of the six marks counts too. fresh is never null here, because
        /// RequestContextAsync throws without it.
        /// </summary>
        private static bool SameMarks(GeneralData known, GeneralData fresh)
        {
            return known != null
                && known.InfoMark == fresh.InfoMark
                && known.SettingsMark == fresh.SettingsMark
                && known.StatisticsMark == fresh.StatisticsMark
                && known.BootMark == fresh.BootMark
                && known.GeneralMark == fresh.GeneralMark
                && known.UserAccountMark == fresh.UserAccountMark;
        }

        /// <summary>
        /// A null info or any other info type gives None.
        /// </summary>
        private static UnitCapabilities CapabilitiesOf(DeviceInfoData info)
        {
            return info switch
            {
                EncoderInfoData => UnitCapabilities.Encoder,
                DecoderInfoData => UnitCapabilities.Decoder,
                _ => UnitCapabilities.None
            };
        }

        private void Report(UnitSnapshotProgressType progressType, UnitSnapshot snapshot)
        {
            IProgress<UnitProgressSnapshot>[] progress;
            lock (_progress)
            {
                progress = _progress.ToArray();
            }

            // Each handler receives the same report object, and any handler exception propagates
            // to the caller of Report.
            var report = new UnitProgressSnapshot(progressType, snapshot);
            foreach (var handler in progress)
            {
                handler.Report(report);
            }
        }

        /// <summary>
        /// Cancels the loop without waiting for it and sends no Depolled. Clearing the fields lets
        /// a later StartAsync begin a new loop.
        /// </summary>
        public void Dispose()
        {
            lock (_pollingLock)
            {
                _pollingCancel?.Cancel();
                _polling = null;
                _pollingCancel = null;
            }
        }
    }
}
