/*
 * Polls a video input card's source-link debug properties from the device on a repeating timer
 * until it is stopped. StartDebug launches the loop without waiting for it. Each pass requests
 * every polling property of every input connector inside one device batch, then waits five
 * seconds. A new start first stops any running loop, and StopDebug cancels the current token and
 * lowers a start counter that never drops below zero. The shared _cts field tells a loop whether
 * it is still the current one, so an older loop's cleanup leaves a newer loop's state alone.
 */
namespace Panther.Core.Devices.Controllers;

using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using Panther.Core.Extensions;
using Panther.Core.Messaging;
using Panther.Core.Messaging.Errors;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

internal class SourceLinkDebugController : ControllerBase, ISourceLinkDebugController
{
    /// <summary>
    /// Pause between polling passes, in milliseconds. The wait observes the loop's token, so
    /// stopping does not have to wait out the full five seconds.
    /// </summary>
    private readonly int _pollDelayMS = 5000;
    /// <summary>
    /// Counts starts not yet matched by a stop: StartAsync raises it and StopDebug lowers it. It is
    /// only read for trace output.
    /// </summary>
    private int _pollingSlotsCount;

    private CancellationTokenSource? _cts;

    public bool WasPollingSlots { get; set; }
    public bool ShouldPollSlots { get; set; }

    public bool IsPollingSlots { get; set; }

    public void StartDebug(InputCard card)
    {
        // The caller does not wait for the loop, which keeps running until StopDebug cancels it.
        StartAsync(card).Forget();
    }

    private async Task StartAsync(InputCard card)
    {
        MvxOldLog.TaggedTrace("pol", $"StartPollingSourceLinkDebugAsync cts created {_pollingSlotsCount}");
        if (_cts != null)
        {
            // Stops the earlier loop by cancelling its token, so it ends at its next check or
            // delay. This holds even though ShouldPollSlots is set back to true below.
            StopDebug();
        }

        // Keeps its own reference so the loop waits on its own token and the finally block clears
        // _cts only if no newer start has replaced it.
        var newCTS = _cts = new();
        _pollingSlotsCount++;

        ShouldPollSlots = true;
        IsPollingSlots = true;
        try
        {
            MvxOldLog.TaggedTrace("pol", $"StartPollingSourceLinkDebugAsync {_pollingSlotsCount}");
            try
            {
                while (ShouldPollSlots)
                {
                    MvxOldLog.TaggedTrace("pol", $"StartPollingSourceLinkDebugAsync begin {_pollingSlotsCount}");
                    // A replaced loop sees ShouldPollSlots as true again once the newer start sets
                    // it, so only its own cancelled token can end it.
                    newCTS.Token.ThrowIfCancellationRequested();

                    // One pass requests every connector's properties in turn, with the resulting
                    // device changes grouped into a single batch.
                    await new Scoping.DeviceBatchChanges(Device).Batch(async () => await UpdateConnectorsSourceLinkDebug(card, newCTS.Token));
                    MvxOldLog.TaggedTrace("pol", $"StartPollingSourceLinkDebugAsync end {_pollingSlotsCount}");
                    await Task.Delay(_pollDelayMS, newCTS.Token);
                }
            }
            finally
            {
                MvxOldLog.TaggedTrace("pol", $"StartPollingSourceLinkDebugAsync stopped {_pollingSlotsCount}");
                if (_cts == newCTS)
                {
                    IsPollingSlots = false;
                }
            }
        }
        catch (OperationCanceledException)
        {
            MvxOldLog.TaggedTrace("pol", $"StartPollingSourceLinkDebugAsync cancelled {_pollingSlotsCount}");
            // Cancellation also reaches this StopDebug, which decrements the count only while it
            // is above zero. It is skipped when a newer start has already replaced _cts.
            if (_cts == newCTS)
            {
                StopDebug();
            }
        }
        finally
        {
            MvxOldLog.TaggedTrace("pol", $"StartPollingSourceLinkDebugAsync cts = null {_pollingSlotsCount}");
            if (_cts == newCTS)
            {
                _cts = null;
            }
        }
    }

    public void StopDebug()
    {
        MvxOldLog.TaggedTrace("pol", $"StopPollingSourceLinkDebug {_pollingSlotsCount}");
        ShouldPollSlots = false;
        _cts?.Cancel();
        if (_pollingSlotsCount > 0)
        {
            MvxOldLog.TaggedTrace("pol", $"StopPollingSourceLinkDebug subtracted 1 from count {_pollingSlotsCount}");
            if (--_pollingSlotsCount == 0)
            {
                MvxOldLog.TaggedTrace("pol", $"StopPollingSourceLinkDebug no more polling required {_pollingSlotsCount}");
            }
        }
    }

    #region Internal

    private async Task UpdateConnectorsSourceLinkDebug(InputCard card, CancellationToken ct)
    {
        foreach (var connector in card.InputConnectors)
        {
            ct.ThrowIfCancellationRequested();
            await UpdateSourceLinkDebugAsync(connector as VideoInputConnector, ct);
        }
    }

    private async Task UpdateSourceLinkDebugAsync(VideoInputConnector? connector, CancellationToken ct)
    {
        foreach (var updatePropertyItem in connector!.SourceLink.GetUpdatePollingProperties())
        {
            ct.ThrowIfCancellationRequested();
            await UpdatePropertyAsync(updatePropertyItem.Item, updatePropertyItem.PropertyName);
        }
    }

    private Task UpdatePropertyAsync(DeviceModel obj, string property)
    {
        return Device.UpdatePropertyAsync(obj, obj.FullName, property);
    }

    #endregion
}
