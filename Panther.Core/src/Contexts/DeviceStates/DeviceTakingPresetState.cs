/*
 * Device state entered to run a storyboard preset. It starts the take, shows a progress dialog
 * with a countdown, and waits until the device reports completion or the countdown ends. It then
 * returns the device context to the logged-in state. On failure it moves to a disconnected state
 * whose reason matches the exception, then rethrows. Property changes reported while in this state
 * are ignored.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Panther.Core;
using Panther.Core.Configurations;
using Panther.Core.Contexts;
using Panther.Core.Devices;
using Panther.Core.Devices.Controllers;
using Panther.Core.Devices.Events;
using Panther.Core.Messaging;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.Contexts.DeviceStates;

public class DeviceTakingPresetState : DeviceStateBase
{
    public Storyboard Storyboard { get; set; }
    public override DeviceState DeviceState { get; } = DeviceState.TakingPreset;

    public DeviceTakingPresetState(DeviceStateBase state, Storyboard storyboard)
        : base(state.DeviceContext)
    {
        Storyboard = storyboard;
    }

    /// <summary>
    /// Every outcome changes state before rethrowing. Cancellation, including TaskCanceledException
    /// as a subclass, goes back to logged-in. These clauses must stay above the final Exception
    /// clause, which would otherwise catch them.
    /// </summary>
    protected override async Task OnEnterAsync()
    {
        try
        {
            await TakePresetWithCountdown(Storyboard);
            DeviceContext.ChangeState(new DeviceLoggedInState(this));
        }
        catch (OperationCanceledException)
        {
            DeviceContext.ChangeState(new DeviceLoggedInState(this));
            throw;
        }
        catch (TimeoutException e)
        {
            DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new Reasons.TimeoutReason(e)));
            throw;
        }
        catch (OperationNotPossibleInStandbyException e)
        {
            // Standby disconnects pass shouldNotify false; the other failures use the default.
            DeviceContext.ChangeStateAsync(new DeviceDisconnectedWithReasonState(this, new Reasons.StandbyReason(e),
                shouldNotify: false));
            throw;
        }
        catch (Exception e)
        {
            DeviceContext.ChangeState(new DeviceDisconnectedWithReasonState(this, new Reasons.GeneralReason(e)));
            throw;
        }
    }

    /// <summary>
    /// Returns a completed task, so nothing is tracked while the preset runs.
    /// </summary>
    public override Task TrackPropertyAsync(DeviceModel item, string propertyName, object newValue)
    {
        return Task.FromResult(true);
    }

    private async Task TakePresetWithCountdown(Storyboard storyboard)
    {
        using (var ct = new CancellationTokenSource())
        {
            // Waits for a PresetCompleteMessage whose Number equals this storyboard's number.
            using (var wfepc = new WaitForEvent<PresetCompleteMessage>(MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>(), e => e.Number == storyboard.Number))
            {
                var presetTask = DeviceContext.Device.Controllers.Get<IStoryboardController>().TakePreset(storyboard.Number);

                using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                {
                    progress.Title = "Taking Preset " + storyboard.Name;
                    progress.Message = "Please wait while the preset\ncompletes on your device";
                    MvvmCross.Mvx.IoCProvider.Resolve<Services.IInteractionService>().ShowProgressDialog(progress);
                    var countdownTask = CountDown(progress, storyboard.Duration, ct.Token);
                    // The preset call must finish first. The wait then ends at whichever comes
                    // first, the completion message or the countdown. A duration under 200 ms
                    // makes the countdown end at once.
                    await presetTask;
                    await Task.WhenAny(wfepc.WaitAsync(), countdownTask);
                    // Stops the countdown loop if the message came first; CountDown swallows the
                    // resulting cancellation.
                    ct.Cancel();
                }
            }
        }
    }

    /// <summary>
    /// Duration is in milliseconds. With 5000, the end is 4800 ms away and the status first reads
    /// about 4.8 of 5.0 seconds remaining. It updates every 100 ms down to 0.0.
    /// </summary>
    private async Task CountDown(ProgressDialogViewModel progress, double duration, CancellationToken ct)
    {
        try
        {
            if (duration < 200)
            {
                return;
            }
            
            var endTime = DateTime.Now + TimeSpan.FromMilliseconds(Math.Max(duration - 200, 0));
            while (true)
            {
                var seconds = (endTime - DateTime.Now).TotalSeconds;
                if (seconds < 0)
                {
                    seconds = 0;
                }

                progress.Status = $"{seconds:0.0} of {(duration / 1000):0.0} seconds remaining";
                if (seconds <= 0)
                {
                    break;
                }

                await Task.Delay(100, ct);
            }
        }
        catch (TaskCanceledException)
        {
        }
    }
}
