/*
 * Controls the meeting mode on the device. It pulls and pushes the Control object, sends lobby,
 * preset and presenter commands, and customizes presets. Customizing subscribes to the
 * PresetCustomizedMessage, retries while a storyboard is running, and then waits for the
 * confirming event within a timeout. After a push in analog mode, it re-reads Control and
 * re-customizes every storyboard assigned to a canvas.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Devices.Events;
using Panther.Core.Extensions;
using Panther.Core.Messaging;
using Panther.Core.Messaging.Errors;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
	public class MeetingControlController : PushPullController, IMeetingControlController
    {
        /// <summary>
        /// Defaults to 5000 ms; this is the time allowed for the preset-customized event to arrive.
        /// </summary>
        public int OperationTimeout { get; set; } = (int)TimeSpan.FromSeconds(5).TotalMilliseconds;
        /// <summary>
        /// Defaults to 300 ms between attempts while the device reports a running storyboard.
        /// </summary>
        public int StoryboardRunningRetryDelay { get; set; } = (int)TimeSpan.FromSeconds(0.3).TotalMilliseconds;

        #region IPullable Implementation

        /// <summary>
        /// Pull and push both use order 1000, which places this controller relative to others
        /// sharing the same ordering scheme.
        /// </summary>
        public override int PullOrder => 1000;

        protected override async Task OnPullAsync()
        {
            await GetAsync();
        }
        #endregion
        #region IPushable Implementation
        public override int PushOrder => 1000;

        protected override async Task OnPushAsync()
        {
            await PutAsync();
        }

        public Task PutAsync()
        {
            // Sends the whole Control object from the current configuration.
            return Device.PutObject(Device.Configuration.Control);
        }

        #endregion

        public async Task GetAsync()
        {
            // Reads Control through a CommandMessage and wraps the response in an element named
            // after the echoed command text.
            var response = await MessageProcessor.SendAsync(new CommandMessage { CommandText = MeetingControl.NameFormat });

            var element = Device.MakeXElement(response.CommandText, response);

            // Updates the existing Control object in place rather than replacing it.
            Device.Configuration.Control.Deserialise(element, Device, Device.Configuration);
        }

        protected override async Task OnAfterPushAsync()
        {
            await base.OnAfterPushAsync();

            if (Device.SynchronizationMode == SynchronizationMode.Analog)
            {
                // Control is refreshed before customizing so the device's current meeting state is
                // known.
                await GetAsync();

                // customize every storyboard that is assigned to a canvas.
                foreach (var storyboard in Device.Configuration.Storyboards.Where(s => s.Canvas != Canvas.NoCanvas))
                {
                    // Presenter letters come only from regions whose status is On, taken in region
                    // order, and converted with ToLetter(0, 'A').
                    var presenterLetters = storyboard.Regions.Where(r => r.Status == RegionStatus.On).Select(r => r.VideoSource.Number.ToLetter(0, 'A')).ToArray();

                    await CustomizePresetAsync(storyboard.Number, presenterLetters);
                }
            }
        }

        public async Task LobbyAsync()
        {
            await MessageProcessor.SendAsync(new CommandMessage { CommandText = $"{MeetingControl.NameFormat}.Lobby()" });
        }

        public async Task PresetAsync(int preset)
        {
            await MessageProcessor.SendAsync(new CommandMessage { CommandText = $"{MeetingControl.NameFormat}.Preset({preset})" });
        }

        public async Task PresentThumbnailsAsync(string presenterLetter)
        {
            await MessageProcessor.SendAsync(new CommandMessage { CommandText = $"{MeetingControl.NameFormat}.PresentThumbnails({presenterLetter})" });
        }

        public async Task PresentFullscreenAsync(string presenterLetter)
        {
            await MessageProcessor.SendAsync(new CommandMessage { CommandText = $"{MeetingControl.NameFormat}.PresentFullscreen({presenterLetter})" });
        }

        public async Task CustomizePresetAsync(int preset, string[] presenterLetters)
        {
            // The waiter is created before any command is sent, so a confirmation that arrives
            // quickly is not missed. Only events for this preset number are matched.
            using (var wfeo = new WaitForEvent<PresetCustomizedMessage>(Messenger, e => e.Preset == preset))
            {
                // Letters are joined with no separator, so {"A","C"} becomes "AC" in the command.
                var letters = String.Join("", presenterLetters);

                // Counting down from 3 to 0 allows up to four sends: the first try plus three
                // retries.
                for (var retry = 3; retry >= 0; retry--) // retry 3 times
                {
                    var response = await MessageProcessor.SendAsync(new CommandMessage { CommandText = $"{MeetingControl.NameFormat}.CustomizePreset({preset},{letters})" });

                    // Front-panel editing aborts at once with no retry; the using block disposes
                    // the waiter.
                    if (response.Errors.Any(e => e.Code == ErrorFrontPanelCustomPresetEditingInProgess.CodeID))
                    {
                        throw new CustomisePresetInProgressException();
                    }

                    // Any response without the storyboard-running error ends the loop, even if it
                    // has other errors.
                    if (!response.Errors.Any(e => e.Code == ErrorStoryboardCurrentlyRunning.CodeID))
                    {
                        break;
                    }

                    await Task.Delay(StoryboardRunningRetryDelay); // try again
                }

                // Runs even when all four attempts reported a running storyboard, so that case
                // ends in the timeout.
                await wfeo.WaitAsync().TimeoutAsync(OperationTimeout, System.Threading.CancellationToken.None, $"Timed out customizing preset {preset} {letters}");
            }
        }
    }
}
