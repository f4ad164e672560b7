/*
 * Runs repeatable device stress tests: pull/push cycles, connect/pull/push/disconnect cycles, a
 * fixed batch of property writes, and JSON scripts of text commands. Every loop shares
 * `_doingTest` as its stop flag and `Count` as a bindable progress counter. `Cancel` clears the
 * flag, and each loop tests it at the top of every iteration. Each test's `finally` resets the
 * flag and raises property changes so command availability refreshes. Debug options are switched
 * on at construction when marker files exist.
 */
using System.Text.RegularExpressions;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using MvvmCross;
using MvvmCross.ViewModels;

using Panther.Core;
using Panther.Core.Contexts.DeviceStates;
using Panther.Core.Helpers;
using Panther.Core.Messaging;
using Panther.Core.Messaging.Messages;
using Panther.Core.Providers;
using Panther.Core.Services.Debugging;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.WPF.Services.Debugging
{
    public partial class DebugService : BaseViewModel, IDebugService
    {
        /// <summary>
        /// Shared stop flag for every test loop: set true when a test starts, cleared by Cancel or
        /// by the test's own finally block.
        /// </summary>
        private bool _doingTest = false;

        private int _count = 0;

        public DebugService()
        {
            EnableIfFileExists();
        }

        /// <summary>
        /// Looks for each marker file in the working directory or the C:\ root. Any exception is
        /// swallowed so construction still completes.
        /// </summary>
        private static void EnableIfFileExists()
        {
            try
            {
                if (File.Exists("debug.tools.on") || File.Exists(@"C:\debug.tools.on")) { DebugHelper.Options.ShowTools = true; }
                if (File.Exists("console.sdl.on") || File.Exists(@"C:\console.sdl.on")) { DebugHelper.Options.SaveConsoleLogDebug = true; }
            }
            catch { }
        }

        #region Command Permissions

        public bool CanExecutePull => DeviceManagerService.DeviceContext.State.CanPullAsync;

        public bool CanExecuteCancel => !_doingTest;

        /// <summary>
        /// Bindable progress value. It counts up in the repeat and script loops and counts down in
        /// SendPropertyChanges.
        /// </summary>
        public int Count
        {
            get => _count;
            set => SetProperty(ref _count, value);
        }

        #endregion

        [WCCommand("PullRepeat", "CanExecutePull")]
        public async Task PullRepeatAsync()
        {
            try
            {
                _doingTest = true;
                Count = 0;

                // Runs until Cancel clears the flag or a call throws. A throw is swallowed by the
                // empty catch, so the loop ends without any message.
                while (_doingTest)
                {
                    await DeviceManagerService.DeviceContext.State.PullAsync();
                    DeviceManagerService.DeviceContext.Device.SynchronizationMode = Core.Devices.SynchronizationMode.SyncAll;
                    await DeviceManagerService.DeviceContext.State.PushAsync();
                    // Pre-increment, so the first completed cycle is reported as 1.
                    MvxOldLog.TaggedTrace("pr", $"pull count = {++Count}");
                    Messenger.Publish(new MessageProcessorConsoleMessage(this, $" == DEBUG: PULL/PUSH COUNT = {Count}"));
                }
            }
            catch { }
            finally
            {
                // Runs even after an exception, so a failed test never leaves the flag set, and
                // the UI re-reads every property, including the command permissions.
                _doingTest = false;
                RaiseAllPropertiesChanged();
            }
        }

        [WCCommand("ConnectPullRepeat")]
        public async Task ConnectPullRepeatAsync()
        {
            try
            {
                // The dialog is prefilled with the last host connected to. A Negative result
                // returns before any test state is touched.
                var livm = ObjectCreator.CreateAndStart<LoginToDeviceDialogViewModel>(new { Host = Application.ApplicationSettings.DeviceLastConnectTo });
                if (await InteractionService.ShowContentDialogAsync(livm) == MessageDialogButtons.Negative) { return; }

                _doingTest = true;
                Count = 0;

                while (_doingTest)
                {
                    // Reconnects on every iteration using the credentials confirmed once in the
                    // dialog.
                    await DeviceManagerService.ConnectAsync(livm.Host, livm.Username, livm.Password, livm.IsSecureConnection, false);

                    await DeviceManagerService.DeviceContext.State.PullAsync();
                    DeviceManagerService.DeviceContext.Device.SynchronizationMode = Core.Devices.SynchronizationMode.SyncAll;
                    await DeviceManagerService.DeviceContext.State.PushAsync();

                    // Logging out and disconnecting close the session, so the next iteration's
                    // connect starts from a fresh state.
                    await DeviceManagerService.DeviceContext.State.LogoutAsync();
                    await DeviceManagerService.DeviceContext.State.DisconnectAsync();

                    MvxOldLog.TaggedTrace("pr", $"pull count = {++Count}");
                    Messenger.Publish(new MessageProcessorConsoleMessage(this, $"== DEBUG: CONNECT/PULL/PUSH/DISCONNECT COUNT = {Count}"));
                }
            }
            catch { }
            finally
            {
                _doingTest = false;
                RaiseAllPropertiesChanged();
            }
        }

        [WCCommand("SendPropertyChanges", "CanExecutePull")]
        public async Task SendPropertyChangesAsync()
        {
            try
            {
                _doingTest = true;
                // First throws when no window numbered 1 exists; the empty catch then ends the
                // test before any mode change.
                var window = DeviceManagerService.DeviceContext.Device.Configuration.Windows.First(w => w.Number == 1);
                // The Immediate mode is restored after the loop only when no send throws.
                DeviceManagerService.DeviceContext.Device.ChangeExecutionMode = Core.Devices.ChangeExecutionMode.Synchronised;

                // Counts down from 30, one pair of writes (rotation 0, then 170) per iteration, so
                // at most 30 iterations run unless cancelled earlier.
                Count = 30;

                while (_doingTest && Count > 0)
                {
                    var mp = DeviceManagerService.DeviceContext.Device.MessageProcessor;
                    await mp.SendAsync(new WriteMessage { CommandText = "Window1.Rotation = 0" });
                    await mp.SendAsync(new WriteMessage { CommandText = "Window1.Rotation = 170" });
                    MvxOldLog.TaggedTrace("pr", $"SendPropertyChanges count = {--Count}");
                    Messenger.Publish(new MessageProcessorConsoleMessage(this, $" == DEBUG: SendPropertyChanges COUNT = {Count}"));
                }

                DeviceManagerService.DeviceContext.Device.ChangeExecutionMode = Core.Devices.ChangeExecutionMode.Immediate;
            }
            catch { }
            finally
            {
                _doingTest = false;
                RaiseAllPropertiesChanged();
            }
        }

        [WCCommand("ExecuteScript")]
        public async Task ExecuteScriptAsync()
        {
            try
            {
                var filename = "";
                // Declining the file picker returns before any device state is changed.
                if (InteractionService.TrySelectSingleFileLoad(ref filename, "", "Select script file to execute.", "JSON file (*.json)|*.json;") == false) { return; }

                // Set back to true in the finally block, whatever the outcome.
                DeviceManagerService.DeviceContext.NotifyOfRestarts = false; // suppress restart messages.

                var json = File.ReadAllText(filename);
                // Comments, trailing commas and any casing of property names are accepted. A
                // missing Configuration or Commands section throws, and the outer catch reports it
                // to the console.
                var script = JsonSerializer.Deserialize<Script>(json, new JsonSerializerOptions { AllowTrailingCommas = true, PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip });
                var loops = script.Configuration.Loops;
                var stopOnFirstError = script.Configuration.StopOnFirstError;

                // Pre-run: fill in blank connect args
                for (int i = 0; i < script.Commands.Count; i++)
                {
                    // A command containing "<host>" anywhere is treated as a connect template. For
                    // example, "connect <host> admin pw true" splits into five tokens; the dialog
                    // is prefilled with admin, pw and secure=true, and the command is rebuilt with
                    // the host the user enters. Fewer than five tokens throws.
                    var cmd = script.Commands[i];
                    if (cmd.Contains("<host>", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var args = SplitOnSpaces(cmd);
                        var livm = ObjectCreator.CreateAndStart<LoginToDeviceDialogViewModel>(new { Host = Application.ApplicationSettings.DeviceLastConnectTo });
                        livm.Username = args[2];
                        livm.Password = args[3];
                        // Only a case-insensitive "true" counts as true; any other text means
                        // false.
                        livm.IsSecureConnection = args[4].ToLower() == true.ToString().ToLower();
                        // Cancelling any of these prompts abandons the whole script before it
                        // runs.
                        if (await InteractionService.ShowContentDialogAsync(livm) == MessageDialogButtons.Negative) { return; }
                        args[1] = livm.Host;
                        args[2] = livm.Username;
                        args[3] = livm.Password;
                        args[4] = livm.IsSecureConnection.ToString().ToLowerInvariant();
                        // Rejoined with single spaces. Quoted tokens keep their quotes because the
                        // regex match includes them.
                        script.Commands[i] = string.Join(" ", args);
                    }
                }

                _doingTest = true;
                Count = 0;

                // A Loops value of 0 repeats until cancelled or a rethrown error. For example,
                // Loops = 3 runs passes with Count at 0, 1 and 2, then stops when Count reaches 3.
                while (_doingTest && (loops == 0 || Count < loops))
                {
                    foreach (var cmd in script.Commands)
                    {
                        try
                        {
                            Messenger.Publish(new MessageProcessorConsoleMessage(this, $" == DEBUG: Execute Script : {cmd}"));
                            var args = SplitOnSpaces(cmd);
                            // Unrecognised command words match no case and are skipped silently.
                            switch (args[0].ToLower())
                            {
                                case "disconnect": await DeviceManagerService.DeviceContext.State.DisconnectAsync(); break;

                                case "connect":
                                    await DeviceManagerService.DeviceContext.State.DisconnectAsync();
                                    DeviceManagerService.DeviceContext.Device.Configuration = ConfigurationService.Configuration;
                                    await DeviceManagerService.ConnectAsync(args[1], args[2], args[3], args[4].ToLower() == true.ToString().ToLower(), false);
                                    break;

                                case "readconfiguration": await DeviceManagerService.DeviceContext.State.PullAsync(); break;
                                case "sendconfiguration": DeviceManagerService.DeviceContext.Device.SynchronizationMode = Core.Devices.SynchronizationMode.SyncAll; await DeviceManagerService.DeviceContext.State.PushAsync(); break;
                                case "send":
                                    // cmd[5..] drops "send" plus one space and keeps the rest
                                    // verbatim, quotes and spacing included. This assumes exactly
                                    // one space follows the keyword.
                                    var result = await DeviceManagerService.DeviceContext.Device.MessageProcessor.SendAsync(new WriteMessage() { CommandText = cmd[5..] });
                                    // With StopOnFirstError set, an error or a missing response
                                    // becomes an exception, which the catch below rethrows.
                                    if (stopOnFirstError && (result.HasErrors || result.ResponseCode == ResponseCode.NoResponse)) { throw new InvalidOperationException(cmd); }
                                    break;

                                // The delay is in milliseconds. Non-numeric text makes int.Parse
                                // throw, which is handled like any failing command.
                                case "wait": await Task.Delay(int.Parse(args[1])); break;
                                case "loadblank":
                                    await ConfigurationService.LoadBlankAsync();
                                    await DeviceManagerService.DeviceContext.State.LoadConfigurationAsync(ConfigurationService.Configuration);
                                    break;
                            }
                        }
                        catch 
                        { 
                            // Without StopOnFirstError, the failing command is skipped and the
                            // next one runs. A rethrow reaches the outer catch, which publishes
                            // the exception and ends the script.
                            if (stopOnFirstError) { throw; }
                        }
                    }
                    // Next Cycle
                    MvxOldLog.TaggedTrace("pr", $"execute script count = {++Count}");
                    Messenger.Publish(new MessageProcessorConsoleMessage(this, $" == DEBUG: Execute Script COUNT = {Count}"));
                }
            }
            catch(Exception ex) { Messenger.Publish(new MessageProcessorConsoleMessage(this, $" == DEBUG: {ex}")); }
            finally
            {
                _doingTest = false;
                RaiseAllPropertiesChanged();
                DeviceManagerService.DeviceContext.NotifyOfRestarts = true;
            }
        }

        [WCCommand("Cancel")]
        public async Task Cancel()
        {
            // The flag is cleared first so loops exit at their next check; the state is then asked
            // to cancel whatever operation is in progress.
            _doingTest = false;
            await DeviceManagerService.DeviceContext.State.CancelAsync();
        }

        /// <summary>
        /// Each match is either a double-quoted run (non-greedy, quotes kept) or a run of non-space
        /// characters. For example, send A = "x y" yields send, A, = and "x y". Only spaces
        /// separate tokens.
        /// </summary>
        [GeneratedRegex("[\\\"].+?[\\\"]|[^ ]+")]
        private static partial Regex SplitOnSpacesRegex();

        private static IList<string> SplitOnSpaces(string input) => SplitOnSpacesRegex().Matches(input).Cast<Match>().Select(m => m.Value).ToList();
    }

    /// <summary>
    /// Shape of the script JSON read by ExecuteScriptAsync: run settings plus an ordered list of
    /// space-separated commands.
    /// </summary>
    public class Script
    {
        public ScriptConfiguration Configuration { get; set; }
        public IList<string> Commands { get; set; }
    }

    public class ScriptConfiguration
    {
        /// <summary>
        /// 0 means repeat until cancelled or stopped by an error.
        /// </summary>
        public int Loops { get; set; }
        public bool StopOnFirstError { get; set; }
    }
}
