/*
 * Sends file-management commands to a storage drive on a card and turns the outcome into either a
 * normal return or a StorageOperationFailedException. Each operation first checks the paths, then
 * builds a text command of the form `<card>.Storage.<provider>.<Operation>(...)` and sends it
 * through MessageProcessor. A faulted or error-carrying reply throws at once. Copy, move, rename,
 * delete and create-directory then wait up to an hour for a MediaStorageOperationDoneMessage from
 * the same card and map its non-zero result code to a message. Directory listing takes its answer
 * straight from the reply and does not wait for a completion message.
 */
using Panther.Core.Devices.Events;
using Panther.Core.Extensions;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Inherits Messenger and MessageProcessor from ControllerBase and uses them for every command
    /// it sends.
    /// </summary>
    public class MediaStorageController : ControllerBase, IMediaStorageController
    {
        /// <summary>
        /// Gets the maximum file path length, in bytes.
        /// </summary>
        public int MaximumPathBytes { get; } = 480;

        /// <summary>
        /// One hour is 3,600,000 milliseconds, which fits in an int, so the cast does not overflow.
        /// </summary>
        public int LongOperationTimeout { get; } = (int)(System.TimeSpan.FromHours(1).TotalMilliseconds);

        /// <summary>
        /// Five minutes is 300,000 milliseconds.
        /// </summary>
        public int ShortOperationTimeout { get; } = (int)(System.TimeSpan.FromMinutes(5).TotalMilliseconds);

        /// <summary>
        /// Counts UTF-8 bytes, not characters. With the default limit of 480, a path of 240
        /// two-byte characters is 480 bytes and passes, while 241 such characters are 482 bytes and
        /// throw. A null path makes GetByteCount throw ArgumentNullException instead of the storage
        /// exception.
        /// </summary>
        private void ThrowIfStringIsTooLarge(string parameter, string path, int maximumPathBytes)
        {
            if(System.Text.Encoding.UTF8.GetByteCount(path) > maximumPathBytes)
            {
                throw new StorageOperationFailedException($"'{parameter}' is too long.");
            }
        }

        /// <summary>
        /// Every value goes between double quotes in the command text, so a value containing a
        /// quote is rejected. A null value passes this check.
        /// </summary>
        private void ThrowIfStringContainsQuote(string parameter, string value)
        {
            if (value != null && value.IndexOf('"') >= 0)
            {
                throw new StorageOperationFailedException($"'{parameter}' contains an invalid character.");
            }
        }

        /// <summary>
        /// Asynchronously copies an item from one location to another on the specified Panther-connected device.
        /// </summary>
        /// <param name="card">A reference to a <see cref="Card"/> object.</param>
        /// <param name="providerPath">Either <c>Drive0</c> or <c>Drive1</c>.</param>
        /// <param name="source">A full path to the source file being copied.</param>
        /// <param name="destination">A full path to the destination path the file is being copied to.</param>
        /// <exception cref="StorageOperationFailedException" />
        public async Task CopyItem(Card card, string providerPath, string source, string destination)
        {
            // All four checks run before anything is sent, so a rejected path never reaches the
            // device.
            ThrowIfStringIsTooLarge(nameof(source), source, MaximumPathBytes);
            ThrowIfStringIsTooLarge(nameof(destination), destination, MaximumPathBytes);
            ThrowIfStringContainsQuote(nameof(source), source);
            ThrowIfStringContainsQuote(nameof(destination), destination);

            // The waiter is created before the command is sent, so it is already listening when
            // the card reports completion. The filter ignores completion messages from other
            // cards. The using declaration disposes it on every exit path, including the throws
            // below.
            using var wfeo = new WaitForEvent<MediaStorageOperationDoneMessage>(Messenger, (e) => e.Card == card);
            // With card FullName X, provider Drive0, source /a.txt and destination /b/a.txt, the
            // text sent is X.Storage.Drive0.Copy("/a.txt","/b/a.txt").
            var responseMessage = await MessageProcessor.SendAsync(new CommandMessage
            {
                CommandText = $"{card.FullName}.Storage.{providerPath}.Copy(\"{source}\",\"{destination}\")"
            }, true);

            // A faulted reply means the command was not processed, so the exception quotes the
            // command text that was sent.
            if (responseMessage.ResponseCode == ResponseCode.Faulted)
            {
                throw new StorageOperationFailedException("API failed to process the command" +
                                                          $": {responseMessage.CommandTextToSend}");
            }
            // When the reply carries several errors, only the first one's description is reported.
            if (responseMessage.HasErrors)
            {
                throw new StorageOperationFailedException($"{responseMessage.Errors.First().Description}");
            }

            // The wait is bounded by LongOperationTimeout and uses CancellationToken.None, so the
            // caller cannot cancel it early. The third argument is the text used when the hour
            // runs out.
            var result = await wfeo.WaitAsync().TimeoutAsync(LongOperationTimeout, CancellationToken.None, $"Timed out copying item\n\n{source}\nto\n{destination}.");
            // Zero means success and returns normally. Codes 10, 11 and 13 get specific messages,
            // and any other code is reported by its number.
            if (result.ResultCode != 0)
            {
                string errorMessage;
                switch (result.ResultCode)
                {
                    case 10:
                        errorMessage = $"The source item named\n'{source}'\ndoes not exist.";
                        break;
                    case 11:
                        errorMessage = $"The destination already contains an item named '{destination}'.\n\nRename the item and try again.";
                        break;
                    case 13:
                        errorMessage = $"Not enough space to copy items onto the internal drive.\n\nClear some space by deleting items and try again.";
                        break;
                    default:
                        errorMessage = $"Unknown error code: {result.ResultCode}";
                        break;
                }

                throw new StorageOperationFailedException(errorMessage);
            }
        }

        /// <summary>
        /// Asynchronously moves an item from one location to another on the specified Panther-connected device.
        /// </summary>
        /// <param name="card">A reference to a <see cref="Card"/> object.</param>
        /// <param name="providerPath">Either <c>Drive0</c> or <c>Drive1</c>.</param>
        /// <param name="source">A full path to the source file being moved.</param>
        /// <param name="destination">A full path to the destination path the file is being moved to.</param>
        /// <exception cref="StorageOperationFailedException" />
        public async Task MoveItem(Card card, string providerPath, string source, string destination)
        {
            // Uses the same length and quote checks as CopyItem, in the same order.
            ThrowIfStringIsTooLarge(nameof(source), source, MaximumPathBytes);
            ThrowIfStringIsTooLarge(nameof(destination), destination, MaximumPathBytes);
            ThrowIfStringContainsQuote(nameof(source), source);
            ThrowIfStringContainsQuote(nameof(destination), destination);

            // Registers for the completion message before sending, the same as in CopyItem.
            using var wfeo = new WaitForEvent<MediaStorageOperationDoneMessage>(Messenger, (e) => e.Card == card);
            var responseMessage = await MessageProcessor.SendAsync(new CommandMessage
            {

                CommandText = $"{card.FullName}.Storage.{providerPath}.Move(\"{source}\",\"{destination}\")"
            }, true);

            if (responseMessage.ResponseCode == ResponseCode.Faulted)
            {
                throw new StorageOperationFailedException("API failed to process the command" +
                                                          $": {responseMessage.CommandTextToSend}");
            }
            if (responseMessage.HasErrors)
            {
                throw new StorageOperationFailedException($"{responseMessage.Errors.First().Description}");
            }

            // A move has the same one-hour bound as a copy, however large the item is.
            var result = await wfeo.WaitAsync().TimeoutAsync(LongOperationTimeout, CancellationToken.None, $"Timed out moving item\n\n{source}\nto\n{destination}.");
            if (result.ResultCode != 0)
            {
                string errorMessage;
                switch (result.ResultCode)
                {
                    case 10:
                        errorMessage = $"The source item named\n'{source}'\ndoes not exist.";
                        break;
                    case 11:
                        errorMessage = $"The destination already contains an item named '{destination}'.\n\nRename the item and try again.";
                        break;
                    case 13:
                        errorMessage = $"Not enough space to copy items onto the internal drive.\n\nClear some space by deleting items and try again.";
                        break;
                    default:
                        errorMessage = $"Unknown error code: {result.ResultCode}";
                        break;
                }

                throw new StorageOperationFailedException(errorMessage);
            }
        }

        /// <summary>
        /// Asynchronously renames an item within a directory on the specified device.
        /// </summary>
        /// <param name="card">A reference to a <see cref="Card"/> object.</param>
        /// <param name="providerPath">Either <c>Drive0</c> or <c>Drive1</c>.</param>
        /// <param name="path">The path to location containing the item being renamed.</param>
        /// <exception cref="StorageOperationFailedException" />
        public async Task RenameItem(Card card, string providerPath, string path, string sourceName, string destinationName)
        {
            // The directory and each name are joined with a single '/'. For example, path /music
            // and sourceName a.mp3 give /music/a.mp3, and a path that already ends in '/' gives a
            // double slash.
            string sourcePath = path + '/' + sourceName;
            string destinationPath = path + '/' + destinationName;
            ThrowIfStringIsTooLarge(nameof(destinationPath), destinationPath, MaximumPathBytes);
            ThrowIfStringContainsQuote(nameof(sourcePath), sourcePath);
            ThrowIfStringContainsQuote(nameof(destinationPath), destinationPath);

            using var wfeo = new WaitForEvent<MediaStorageOperationDoneMessage>(Messenger, (e) => e.Card == card);
            // The device has no separate rename command here. A rename is a Move between two paths
            // in the same directory.
            var responseMessage = await MessageProcessor.SendAsync(new CommandMessage
            {

                CommandText = $"{card.FullName}.Storage.{providerPath}.Move(\"{sourcePath}\",\"{destinationPath}\")"
            }, true);

            if (responseMessage.ResponseCode == ResponseCode.Faulted)
            {
                throw new StorageOperationFailedException("API failed to process the command" +
                                                          $": {responseMessage.CommandTextToSend}");
            }
            if (responseMessage.HasErrors)
            {
                throw new StorageOperationFailedException($"{responseMessage.Errors.First().Description}");
            }

            // The timeout text shows the full source path but only the bare destination name.
            var result = await wfeo.WaitAsync().TimeoutAsync(LongOperationTimeout, CancellationToken.None, $"Timed out renaming item\n\n{sourcePath}\nto\n{destinationName}.");
            if (result.ResultCode != 0)
            {
                string errorMessage;
                switch (result.ResultCode)
                {
                    case 10:
                        // These messages use the bare names the caller passed in, not the joined
                        // paths.
                        errorMessage = $"The source item named\n'{sourceName}'\ndoes not exist.";
                        break;
                    case 11:
                        errorMessage = $"The destination already contains an item named '{destinationName}'.\n\nRename the item and try again.";
                        break;
                    case 13:
                        errorMessage = $"Not enough space to copy items onto the internal drive.\n\nClear some space by deleting items and try again.";
                        break;
                    default:
                        errorMessage = $"Unknown error code: {result.ResultCode}";
                        break;
                }

                throw new StorageOperationFailedException(errorMessage);
            }
        }

        /// <summary>
        /// Asynchronously deletes an item.
        /// </summary>
        /// <param name="card">A reference to a <see cref="Card"/> object.</param>
        /// <param name="providerPath">Either <c>Drive0</c> or <c>Drive1</c>.</param>
        /// <param name="itemPath">The path to the item being deleted.</param>
        public async Task DeleteItem(Card card, string providerPath, string itemPath)
        {
            // Only the quote check guards itemPath before it is embedded in the Delete command.
            ThrowIfStringContainsQuote(nameof(itemPath), itemPath);

            // Registers for the card's completion message before the Delete command goes out.
            using var wfeo = new WaitForEvent<MediaStorageOperationDoneMessage>(Messenger, (e) => e.Card == card);
            var responseMessage = await MessageProcessor.SendAsync(new CommandMessage
            {
                CommandText = $"{card.FullName}.Storage.{providerPath}.Delete(\"{itemPath}\")"
            }, true);

            if (responseMessage.ResponseCode == ResponseCode.Faulted)
            {
                throw new StorageOperationFailedException("API failed to process the command" +
                                                          $": {responseMessage.CommandTextToSend}");
            }
            if (responseMessage.HasErrors)
            {
                throw new StorageOperationFailedException($"{responseMessage.Errors.First().Description}");
            }

            // Deletion waits up to the same hour as the other long operations.
            var result = await wfeo.WaitAsync().TimeoutAsync(LongOperationTimeout, CancellationToken.None, "Timed out deleting item\n\n" + itemPath);
            if (result.ResultCode != 0)
            {
                string errorMessage;
                switch (result.ResultCode)
                {
                    // Code 10 is the only result this method maps to a specific message. Any other
                    // non-zero code falls through to the numeric message.
                    case 10:
                        errorMessage = $"The item named '{itemPath}' does not exist.";
                        break;
                    default:
                        errorMessage = $"Unknown error code: {result.ResultCode}";
                        break;
                }

                throw new StorageOperationFailedException(errorMessage);
            }

        }

        /// <summary>
        /// Asynchronously asks the device to create a directory.
        /// </summary>
        /// <param name="card">A reference to a <see cref="Card"/> object.</param>
        /// <param name="providerPath">Either <c>Drive0</c> or <c>Drive1</c>.</param>
        /// <param name="folderPath">The folder path being created.</param>
        public async Task CreateDirectory(Card card, string providerPath, string folderPath)
        {
            // The folder path is length-checked against MaximumPathBytes before it is
            // quote-checked.
            ThrowIfStringIsTooLarge(nameof(folderPath), folderPath, MaximumPathBytes);
            ThrowIfStringContainsQuote(nameof(folderPath), folderPath);

            // The completion waiter is set up before sending, the same as in the other operations.
            using var wfeo = new WaitForEvent<MediaStorageOperationDoneMessage>(Messenger, (e) => e.Card == card);
            var responseMessage = await MessageProcessor.SendAsync(new CommandMessage
            {

                CommandText = $"{card.FullName}.Storage.{providerPath}.CreateDirectory(\"{folderPath}\")"
            }, true);

            if (responseMessage.ResponseCode == ResponseCode.Faulted)
            {
                throw new StorageOperationFailedException("API failed to process the command" +
                                                          $": {responseMessage.CommandTextToSend}");
            }
            if (responseMessage.HasErrors)
            {
                throw new StorageOperationFailedException($"{responseMessage.Errors.First().Description}");
            }

            // The folder path is appended to the timeout text, which is used if no completion
            // message arrives within the hour.
            var result = await wfeo.WaitAsync().TimeoutAsync(LongOperationTimeout, CancellationToken.None, "Timed out deleting item\n\n" + folderPath);
            if (result.ResultCode != 0)
            {
                string errorMessage;
                switch (result.ResultCode)
                {
                    // Code 11 is the only result given a specific message here.
                    case 11:
                        errorMessage = $"The destination already contains a folder named '{folderPath}'.\n\nRename the folder and try again.";
                        break;
                    default:
                        errorMessage = $"Unknown error code: {result.ResultCode}";
                        break;
                }

                throw new StorageOperationFailedException(errorMessage);
            }
        }

        /// <summary>
        /// Unlike the other operations, this one does not wait for a completion message; the
        /// listing comes back in the reply itself. The caller's token is passed to SendAsync, so
        /// the send can be cancelled.
        /// </summary>
        public async Task<IList<string>> ListDirectoriesAsync(Card card, string providerPath, string path, int mask, int offset, int count, CancellationToken ct)
        {
            ThrowIfStringContainsQuote(nameof(path), path);

            // mask, offset and count are formatted as bare numbers, so path /, mask 1, offset 0
            // and count 50 send ListDirectory("/",1,0,50).
            var responseMessage = await MessageProcessor.SendAsync(new CommandMessage
            {
                CommandText = $"{card.FullName}.Storage.{providerPath}.ListDirectory(\"{path}\",{mask},{offset},{count})"
            }, ct, true);
            // Only a faulted reply throws here; the reply's Errors are not inspected.
            if (responseMessage.ResponseCode == ResponseCode.Faulted)
            {
                throw new StorageOperationFailedException("API failed to process the command" +
                                                          $": {responseMessage.CommandTextToSend}");
            }

            // ToList copies the reply's response lines into a new list, so the caller gets a list
            // it can change without touching the reply.
            return responseMessage.Response.ToList();
        }
    }
}
