/*
 * A disconnected state that carries a reason and a flag saying whether the user should be told. On
 * entry it publishes a message with the device, reason and flag, stops the change-sending
 * processor and closes the device connection. It then logs any exception held by the reason and
 * shows a non-blocking dialog if notification was requested. Errors during these steps are logged
 * and swallowed, so entering this state does not throw. The message type at the end carries the
 * same three values to subscribers.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.Contexts.DeviceStates
{
    public class DeviceDisconnectedWithReasonState : DeviceDisconnectedState
    {
        #region Properties

        public override DeviceState DeviceState { get; } = DeviceState.DisconnectedWithReason;
        public IReason Reason { get; protected set; }
        public bool ShouldNotify { get; protected set; }

        #endregion

        #region Construction

        /// <summary>
        /// shouldNotify defaults to true, so callers that omit it get the disconnect dialog.
        /// </summary>
        public DeviceDisconnectedWithReasonState(DeviceStateBase state, IReason reason, bool shouldNotify = true)
            : base(state.DeviceContext)

        {
            Reason = reason;
            ShouldNotify = shouldNotify;
        }

        #endregion

        #region Functions

        protected override async Task OnEnterAsync()
        {
            try
            {
                // Inform everyone that we've disconnected and why
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new DeviceDisconnectedWithReasonMessage(this, DeviceContext.Device, Reason, ShouldNotify));

                // Stop sending changes
                DeviceContext.Device.StopSendChangesProcessor();

                await DeviceContext.Device.DisconnectAsync();

                // Log the exception
                if (Reason?.Exception != null)
                {
                    Mvx.IoCProvider.Resolve<ICrashLogger>().LogError(Reason?.Exception);
                }

                if (ShouldNotify)
                {
                    var title = "Disconnected from your device";
                    // The message embeds the reason's string form, its message inside Bold tags,
                    // and the exception message on its own line; any null part renders as empty
                    // text.
                    var message = $"You have been disconnected from your device." +
                                  $"\n\nYour current configuration is still loaded. You can try to\nreconnect from the Home page or continue working offline." +
                                  $"\n\n{Reason} <Bold>{Reason?.Message}</Bold>\n{Reason?.Exception?.Message}";

                    Mvx.IoCProvider.Resolve<IInteractionService>()
                        .ShowContentDialogAsync(title, message, MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss", CloseOnDisconnect = false })
                        .Forget();
                }
            }
            catch (Exception ex)
            {
                MvvmCross.MvxOldLog.TaggedError(
                        "dc",
                        ex.Message,
                        ex);
            }
        }

        /// <summary>
        /// Appends the reason and its exception message, in brackets, to the base string.
        /// </summary>
        public override string ToString()
        {
            return $"{base.ToString()} [{Reason} {Reason?.Exception?.Message}]";
        }

        #endregion

        /// <summary>
        /// Joins the reason message and the exception message with a newline only when both are
        /// non-empty. Example: "Timed out" and "No reply" give "Timed out\nNo reply"; with no
        /// exception message the result is just "Timed out".
        /// </summary>
        public string Description
            => Reason.Message + (!string.IsNullOrEmpty(Reason?.Exception?.Message) && !string.IsNullOrEmpty(Reason?.Message) ? "\n" : "") + Reason?.Exception?.Message;
    }

    /// <summary>
    /// Carries the device, the reason and the notify flag of the disconnected-with-reason state
    /// that publishes it.
    /// </summary>
    public class DeviceDisconnectedWithReasonMessage : MvxMessage
    {
        public DeviceController Device { get; set; }
        public IReason Reason { get; set; }
        public bool ShouldNotify { get; set; }

        public DeviceDisconnectedWithReasonMessage(object sender, DeviceController device, IReason reason, bool shouldNotify)
            : base(sender)
        {
            Device = device;
            Reason = reason;
            ShouldNotify = shouldNotify;
        }
    }
}
