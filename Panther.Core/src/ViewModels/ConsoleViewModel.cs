/*
 * Drives a console page where the user types commands and sees the console log. Text entered in
 * Command goes to SendCommand, which either runs a local handler from a case-insensitive table of
 * '#' commands or forwards the text to the connected device's state. Handlers write their output
 * through AddMessage, which publishes a console message on the messenger. OnNavigatingTo starts
 * the console message listener and fills the command table, and OnDisposeManaged stops the
 * listener and drops the injected services. JustCommand turns a logged line back into an editable
 * command by dropping everything up to the first direction token and removing placeholder value
 * text.
 */
using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.Resources;
using Panther.Core.Services;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MvvmCross.IoC;

#nullable enable

namespace Panther.Core.ViewModels
{
  /// <summary>
  /// Console command view.
  /// </summary>
  public class ConsoleViewModel : BasePageViewModel
  {
    /// <summary>
    /// The console message service.
    /// </summary>
    [MvxInject]
    public IConsoleMessageService? ConsoleMessageService { get; set; }

    /// <summary>
    /// The application service.
    /// </summary>
    [MvxInject]
    public IApplicationService? ApplicationService { get; set; }

    #region Commands

    /// <summary>
    /// Output to Log file.
    /// </summary>
    /// <returns></returns>
    [WCCommand]
    public async Task ExportToLog()
    {
      // Reported before the dialog opens, so cancelled exports are counted too; the '_Saved'
      // report only follows a completed save.
      UsageReporting.ReportUsage(GetType().Name + "_ExportToLog", "");

      string file = "ConsoleLog.txt";
      // The file name goes in by ref: "ConsoleLog.txt" is the suggested default and is replaced by
      // the user's choice. If the dialog returns false, nothing is saved or opened.
      if (InteractionService.TrySelectSingleFileSave(ref file, "", "Select file name to locally save the console log.", $"{LocalStrings.TextFiles} | *.txt"))
      {
        await ConsoleMessageService!.SaveConsoleLogAsync(file);
        // Opens the file only after the awaited save has finished writing it.
        ApplicationService!.Open(file);
        UsageReporting.ReportUsage(GetType().Name + "_ExportToLog_Saved", file);
      }
    }

    /// <summary>
    /// Send a console command.
    /// </summary>
    /// <returns></returns>
    [WCCommand]
    public async Task SendCommand()
    {
      // The try covers both the local handler and the device send; any exception is swallowed.
      try
      {
        if (!string.IsNullOrEmpty(Command))
        {
          // The key is the first whitespace-separated word, so "#REV 5" finds the "#rev" handler;
          // the handler still receives the whole line.
          if (CustomCommands.TryGetValue(Command.Split()[0], out Action<string>? value))
          {
            AddMessage(Command);
            value(Command);

            AddMessage($"!Done {Command}");
            // Returning here skips the reset below, so a local command's text stays in the input
            // box.
            return;
          }

          // Any text that does not match a local handler is sent to the device as is.
          await DeviceManagerService!.DeviceContext!.State.SendConsoleCommandAsync(Command);
        }
      }
      catch { } // expect the command send to fail.
      // Reached after a device send, a failed send or an empty command.
      Command = "";
    }

    /// <summary>
    /// Clear the log.
    /// </summary>
    /// <returns></returns>
    [WCCommand]
    public async Task ClearLog()
    {
      ConsoleDebugLogger.LogConsole(this, "in", nameof(ClearLog));

      // Command is captured before the message list is cleared and assigned back afterwards; its
      // setter raises a change notification even when the value is the same.
      string cmd = Command;

      ConsoleMessageService!.ActualMessages.Clear();

      Command = cmd;

      ConsoleDebugLogger.LogConsole(this, "out", nameof(ClearLog));
    }

    #endregion

    /// <summary>
    /// True to activate auto scroll(Default). 
    /// This property has bidirectional interaction with GUI, 
    /// because property setter can be called when GUI scrollbar needs adjustment
    /// </summary>
    public bool ShouldAutoScroll { get; set; } = true;

    /// <summary>
    /// Separators for JustCommand; because the split count is 2, only the first token found in a
    /// line separates it.
    /// </summary>
    private readonly string[] tokens = [" >> ", " << ", " <c ", " >c ", " >+ ", " <+ ", "=="];

    /// <summary>
    /// Does all the pre-initialization.
    /// </summary>
    public ConsoleViewModel()
    {
      ConsoleDebugLogger.LogConsole(this, "in", ".ctor");
      ConsoleDebugLogger.LogConsole(this, "out", ".ctor");
    }

    /// <summary>
    /// Destructor called by GC
    /// </summary>
    ~ConsoleViewModel()
    {
      ConsoleDebugLogger.LogConsole(this, "in", "Finalize");
      ConsoleDebugLogger.LogConsole(this, "out", "Finalize");
    }


    /// <summary>
    /// Does all the main initialization and sets navigation parameters.
    /// </summary>
    protected override void OnNavigatingTo()
    {
      ConsoleDebugLogger.LogConsole(this, "in", "OnNavigatingTo");
      base.OnNavigatingTo();

      // Paired with UnregisterListener in OnDisposeManaged.
      ConsoleMessageService!.RegisterListener();

      // Dictionary.Add throws ArgumentException on a key that is already present, so this may run
      // only once per instance.
      RegisterCustomCommands();

      ConsoleDebugLogger.LogConsole(this, "out", "OnNavigatingTo");
    }

    /// <summary>
    /// Cleans up the view namespace once the view is navigated away from.
    /// </summary>
    protected override void OnDisposeManaged()
    {
      ConsoleDebugLogger.LogConsole(this, "in", nameof(OnDisposeManaged));

      ConsoleMessageService!.UnregisterListener();

      // After this, commands that dereference these services with '!' throw
      // NullReferenceException.
      ConsoleMessageService = null!;
      ApplicationService = null!;

      base.OnDisposeManaged();

      ConsoleDebugLogger.LogConsole(this, "out", nameof(OnDisposeManaged));
    }

    /// <summary>
    /// For MVX binding
    /// </summary>
    public string? JustCommand
    {
      set
      {
        // A null value gives a null array and falls through to set Command to null. For "a >> b =
        // v" the parts are "a" and "b = v", so Command becomes "b = v" minus any of the four
        // placeholder suffixes.
        string[]? splitC = value?.Split(tokens, 2, StringSplitOptions.RemoveEmptyEntries);
        if (splitC is { Length: > 1 })
        {
          // Only the exact text " = " followed by one of these four values is removed; other
          // assigned values stay.
          Command = splitC?[1].Replace($" = {DeviceModel.Unassigned}", "")
            .Replace($" = {DeviceModel.MoreData}", "")
            .Replace($" = {DeviceModel.NoValue}", "")
            .Replace($" = {DeviceModel.EmptyList}", "");
        }
        else
        {
          Command = value;
        }
      }
    }

    private string? _command;

    /// <summary>
    /// User entered command.
    /// </summary>
    public string? Command
    {
      get { return _command; }
      set
      {
        _command = value;
        RaisePropertyChanged(() => Command);
      }
    }

    #region Custom Commands

    /// <summary>
    /// Keys are matched ignoring case.
    /// </summary>
    private readonly Dictionary<string, Action<string>> CustomCommands = new Dictionary<string, Action<string>>(StringComparer.InvariantCultureIgnoreCase);

    private void RegisterCustomCommands()
    {
      CustomCommands.Add("#listchanges", ExecuteListChanges);
      CustomCommands.Add("#debug", ExecuteDebug);
      CustomCommands.Add("#kill", ExecuteKillPS);
      CustomCommands.Add("#preset", ExecutePreset);
      CustomCommands.Add("#rev", ExecuteRevision);
    }

    private void ExecuteRevision(string command)
    {
      string[] cmd = command.Split();
      // A missing or non-numeric second word, such as "#rev" or "#rev x", only produces an error
      // message.
      if (cmd.Length < 2 || !int.TryParse(cmd[1], out int revision))
      {
        AddMessage($"{command} has an invalid revision number");
        return;
      }

      AddMessage($"################# Revision {revision} changes: #################");
      foreach (Devices.PropertyChangedUndoEvent revisionChange in ConfigurationService!.Configuration.Undo.GetRevision(revision).PropertyChanges.Values)
      {
        // Each line shows the sender's FullName when it is a DeviceModel, and its string form
        // otherwise, then the property name, with the old value as u and the new value as r.
        AddMessage($"{(revisionChange.Sender as DeviceModel)?.FullName ?? revisionChange.Sender}.{revisionChange.PropertyInfo.Name} => (u={revisionChange.OldValue} r={revisionChange.NewValue})");
      }
    }

    private void ExecutePreset(string command)
    {
      string[] cmd = command.Split();
      // The second word picks the action, ignoring case; any other word does nothing.
      switch (cmd[1].ToLowerInvariant())
      {
        case "clone":
          PresetCloneAction(cmd);
          break;
        case "remove":
          PresetRemoveAction(cmd);
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Because this is async void, ExecutePreset returns at the first await, so SendCommand prints
    /// its '!Done' message before the cloning finishes. For "#preset clone 3 2", storyboard 3 is
    /// copied twice.
    /// </summary>
    private async void PresetCloneAction(string[] parameters)
    {
      if (parameters.Length < 4 || !int.TryParse(parameters[2], out int storyboardNumber) || !int.TryParse(parameters[3], out int numberOfClones))
      {
        AddMessage($"{string.Join(" ", parameters)} has an invalid storyboard number or count");
        return;
      }

      IPresetManagerProvider ps = MvvmCross.Mvx.IoCProvider!.Resolve<IPresetManagerProvider>();
      // If no storyboard has that number, the loop never runs and no message is written.
      Storyboard storyboardToCopy = ps.Storyboards.FirstOrDefault(a => a.Number == storyboardNumber)!;
      if (storyboardToCopy != null)
      {
        for (int i = 1; i <= numberOfClones; i++)
        {
          // Yields on each pass, so every progress message is published before the copy starts; a
          // full garbage collection is forced after each copy.
          await Task.Yield();
          AddMessage($"Cloning storyboard {storyboardNumber} {i}/{numberOfClones}");
          await ps.CopyStoryboardAsync(storyboardToCopy);
          GC.Collect();
        }
      }
    }

    private async void PresetRemoveAction(string[] parameters)
    {
      if (parameters.Length < 4 || !int.TryParse(parameters[2], out int startNumber) || !int.TryParse(parameters[3], out int count))
      {
        AddMessage($"{string.Join(" ", parameters)} has an invalid storyboard number or count");
        return;
      }
      // The loop bound is inclusive. For "#preset remove 10 3", numberEnd is 13, so numbers 10 to
      // 13 are checked; numbers with no storyboard are skipped without a message.
      int numberEnd = startNumber + count;

      IPresetManagerProvider ps = MvvmCross.Mvx.IoCProvider!.Resolve<IPresetManagerProvider>();
      for (int i = startNumber; i <= numberEnd; i++)
      {
        Storyboard storyboardToRemove = ps.Storyboards.FirstOrDefault(b => b.Number == i)!;
        if (storyboardToRemove != null)
        {
          await Task.Yield();
          AddMessage($"Removing storyboard {i}/{numberEnd}");
          await ps.DeleteStoryboard(storyboardToRemove);
          GC.Collect();
        }
      }
    }

    private async void ExecuteKillPS(string obj)
    {
      IDeviceManagerService deviceManagerService = MvvmCross.Mvx.IoCProvider!.Resolve<IDeviceManagerService>();
      // Disconnection is awaited before the watchdog is killed.
      await deviceManagerService.DeviceContext!.State.DisconnectAsync(true, true);
      MvvmCross.Mvx.IoCProvider!.Resolve<IPantherServerWatchDogService>().Kill();
    }

    private void ExecuteListChanges(string command)
    {
      AddMessage("Pending changes to be sent:");
      // Lists the device's ChangeList of pending key/value pairs first, then its Changes
      // collection.
      foreach (KeyValuePair<string, object> item in DeviceManagerService!.DeviceContext.Device.ChangeList)
      {
        AddMessage($"{item.Key} = {item.Value}");
      }

      AddMessage("Live changes on - ChangeList:");
      foreach (Devices.ChangeInfo item in DeviceManagerService!.DeviceContext.Device.Changes)
      {
        AddMessage(item.Key + " = " + item.Value);
      }
    }

    private void ExecuteDebug(string command)
    {
      // The handler receives the full command line, including "#debug".
      DebugHelper.Process(command);
    }

    #endregion // Custom Commands

    /// <summary>
    /// Add a message to the Console log.
    /// This is used as part of the interaction between messages from the 
    /// model layer and the view layer
    /// </summary>
    /// <param name="message">
    /// The message to add.
    /// </param>
    public void AddMessage(string message)
    {
      // AddMessage sends its text through the messenger; it does not write to the message
      // service's list itself.
      Messenger!.Publish(new Messaging.MessageProcessorConsoleMessage(this, message, 0u));
    }
  }
}
