/*
 * Reads System.Messages and keeps the values of lines whose last path part starts with "Message",
 * without their quotes. Empty and placeholder values are dropped, and what remains is shown in one
 * dialog with a Dismiss button. With nothing left, no dialog is shown.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Shows the messages the unit holds for the user (System.Messages.Message1, …) once connected.
    /// </summary>
    public class MWPCheckMessagesController : ControllerBase, ICheckMessagesController
    {
        public async Task CheckMessagesAsync()
        {
            var message = await MessageProcessor.SendAsync(new ReadMessage { CommandText = "System.Messages" }, true);
            // A line that fails to parse or names another property maps to null, and the Where
            // below drops it; for example, a line for Message1 with value "Hello" in quotes yields
            // Hello.
            var texts = message.Response
                .Select(line => line.TryExtractMenuValue(out var path, out var value) && path.LastPathPart().StartsWith("Message") ? value.Trim('"') : null)
                .Where(text => !string.IsNullOrEmpty(text) && text != DeviceModel.EmptyList && text != DeviceModel.NULL)
                .ToList();

            if (texts.Count > 0)
            {
                // The texts are joined with newlines, so each message takes its own line in the
                // dialog.
                await Mvx.IoCProvider.Resolve<IInteractionService>().ShowContentDialogAsync("Messages from your device", string.Join("\n", texts),
                    MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" });
            }
        }
    }
}
