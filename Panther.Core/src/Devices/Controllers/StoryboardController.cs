/*
 * Reads all storyboards and their keyframes from the device and writes them back as command text
 * sent through the message processor. A pull clears the local storyboards, reads the storyboard
 * list, and loads each storyboard fully or lazily. It queues each fully read storyboard's keyframe
 * response and parses keyframes only after every storyboard is loaded. A push walks the
 * storyboards and, by their change flags, skips, updates, or removes and redefines each one,
 * including its numbered keyframes and a save. With snapshot upload on, remove, save and supported
 * keyframe commands are logged and stored in the device's snapshot upload map instead of being
 * sent.
 */
namespace Panther.Core.Devices.Controllers;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Extensions;
using Helpers;
using Messaging;
using Messaging.Errors;
using Messaging.Messages;
using Model;
using MvvmCross;

/// <summary>
/// Controller to Get, Put, and Exec methods
/// </summary>
public class StoryboardController : PushPullController, IStoryboardController
{
    // Other Storyboard configures must be pulled last, e.g. keyframes reference video inputs
    public override int PullOrder => 1000;

    // Other Storyboard configures must be pushed last, e.g. keyframes reference video inputs
    public override int PushOrder => 1000;

    protected override async Task OnPullAsync()
    {
        await GetAsync();
    }

    protected override async Task OnPushAsync()
    {
        await PutAsync();
    }

    public async Task GetAsync()
    {
        // A pull starts from nothing, so storyboards and queued keyframe responses from an earlier
        // pull do not carry over.
        Device.Configuration.Storyboards.Clear();
        _storyboardResponses.Clear();
        _listOfTasks.Clear();

        var readAllStoryboardsMessage = new ReadMessage
        {
            CommandText = "Stbds"
        };

        var allStoryboardsMessage = await MessageProcessor.SendAsync(readAllStoryboardsMessage, true);

        foreach (var v in allStoryboardsMessage.Response)
        {
            // Only response lines that carry a storyboard number are loaded. A line that contains
            // Storyboard.MoreData asks for a full read of that storyboard.
            if (Device.TryGetItemNumber(v, "Stbd", out int storyBoardItem))
            {
                var storyBoard = await GetAsync(storyBoardItem, v.Contains(Storyboard.MoreData));
                Device.Configuration.Storyboards.Add(storyBoard);
            }
        }

        // This runs after the loop so that every storyboard is in the configuration before
        // keyframes, which can refer to other items, are parsed. The queued responses are handled
        // concurrently.
        await Parallel.ForEachAsync(_storyboardResponses.AsParallel(), async (sbr, ct) => await GetStoryBoardKeyframes(sbr.Item, sbr.Keyframes));
    }

    protected async Task<Storyboard> GetAsync(int number, bool fullRead)
    {
        var storyboard = ModelBuilder.Create<Storyboard>(new { Device.Configuration, id = number });

        XElement storyboardXml;
        // A full read asks the device for the storyboard's own data; otherwise its XML comes from
        // the model's LazyLoad.
        if (fullRead)
        {
#pragma warning disable IDE0017 // property initializer not possible
            var readMessage = new ReadMessage();
#pragma warning restore IDE0017 // property initializer not possible
            readMessage.CommandText = Storyboard.NameFormat.FormatWith(number);
            var message = await MessageProcessor.SendAsync(readMessage, true);
            storyboardXml = Device.MakeXElement("Storyboard", message);
        }
        else
        {
            storyboardXml = storyboard.LazyLoad(Device);
        }

        storyboard.Deserialise(storyboardXml, Device, Device.Configuration, false);

        // Keyframes are queued only for fully read storyboards that have a non-empty name.
        if (fullRead && storyboard.Name != string.Empty)
        {
            await OnLoadStoryboardChildren(storyboard);
        }

        return storyboard;
    }

    /// <summary>
    /// Reads what belongs to a fully read storyboard: here its keyframes, parsed once all
    /// storyboards are in.
    /// </summary>
    protected virtual async Task OnLoadStoryboardChildren(Storyboard storyboard)
    {
#pragma warning disable IDE0017 // property initializer not possible
        var readMessage = new ReadMessage();
#pragma warning restore IDE0017 // property initializer not possible
        readMessage.CommandText = Storyboard.NameFormat.FormatWith(storyboard.Number) + ".Kfrms";
        // The response is only stored here; GetStoryBoardKeyframes parses it once all storyboards
        // are read.
        _storyboardResponses.Add(new(storyboard, await MessageProcessor.SendAsync(readMessage, true)));
    }

    private async Task GetStoryBoardKeyframes(Storyboard storyboard, IMessage message)
    {
        var keyframe = new Keyframe { Configuration = Device.Configuration };
        foreach (var v in message.Response)
        {
            MvxOldLog.Trace(v);
            // Response lines that do not parse as a keyframe are skipped.
            if (keyframe.TrySetFromFullCLILine(v))
            {
                storyboard.Animations.Add(keyframe);
            }
        }

        keyframe.Configuration = null!;

        // Ouch - we need this to force model into "model not returned mode"
        // without it UI is one behind in terms of MVVM.
        await Task.Delay(1);

        storyboard.Completed();
    }

    public async Task PutAsync()
    {
        Scoping.ForceFullSyncRequired? ffsr = null;
        try
        {
            // In SyncAll mode one full-sync scope covers the whole push, and the finally block
            // disposes it even if a storyboard throws.
            if (Device.SynchronizationMode is SynchronizationMode.SyncAll)
            {
                ffsr = new(Device);
            }

            foreach (var storyboard in Device.Configuration.Storyboards)
            {
                await PutAsync(storyboard);
            }
        }
        finally
        {
            ffsr?.Dispose();
        }
    }

    public async Task PutAsync(Storyboard storyboard, bool acceptChanges = false)
    {
        var (requiresRedefinition, requiresUpdate) = storyboard.HasWhatChanges();
        // With no changes the storyboard is skipped, except in SyncAll mode where it is always
        // redefined.
        if (!requiresRedefinition && !requiresUpdate && Device.SynchronizationMode is not SynchronizationMode.SyncAll)
        {
            return;
        }

        // Changes that need no redefinition are written in place, without removing the storyboard
        // first.
        if (requiresUpdate && !requiresRedefinition)
        {
            await UpdateStoryboardAsync(storyboard, acceptChanges);

            return;
        }

        // Redefinition always removes the device's storyboard first, so an undefined storyboard is
        // removed and not written back.
        await ResetAsync(storyboard);

        if (storyboard.IsDefined)
        {
            // The object and its keyframes are written inside a full-sync scope, which is disposed
            // before the save.
            using (new Scoping.ForceFullSyncRequired(Device))
            {
                await Device.PutObject(storyboard);
                await PutStoryBoardKeyFramesAsync(storyboard);
            }

            await SaveAsync(storyboard);
        }

        // Change tracking is reset only when the caller asks, so a storyboard pushed without
        // acceptChanges still reports its changes.
        if (acceptChanges)
        {
            storyboard.AcceptChanges();
        }
    }

    private async Task UpdateStoryboardAsync(Storyboard storyboard, bool acceptChanges = false)
    {
        if (storyboard.IsDefined)
        {
            // For an undefined storyboard nothing is sent; otherwise the object is put and saved
            // inside one full-sync scope.
            using (new Scoping.ForceFullSyncRequired(Device))
            {
                await Device.PutObject(storyboard, false, true);
                await SaveAsync(storyboard);
            }
        }

        if (acceptChanges)
        {
            storyboard.AcceptChanges();
        }
    }

    protected async Task PutStoryBoardKeyFramesAsync(Storyboard storyboard)
    {
        // Keyframes are numbered from 1 in flattened order, so three keyframes are written as
        // Kfrm1, Kfrm2 and Kfrm3 under the storyboard's Kfrms.
        var keyframeNumber = 1;
        foreach (var item in storyboard.FlattenedKeyframes)
        {
            await PutStoryboardKeyframeAsync(item, storyboard.Number, keyframeNumber++);
        }
    }

    protected async Task PutStoryboardKeyframeAsync(Keyframe item, int storyboardNumber, int keyframeNumber)
    {
        var keyframeName = $"{Storyboard.NameFormat.FormatWith(storyboardNumber)}.Kfrms.Kfrm{keyframeNumber}";
        var messageText = keyframeName + " = " + item.StringList;
        // A keyframe goes to the snapshot map only when the device uses snapshot upload and the
        // keyframe supports it, keyed by the keyframe name. Otherwise it is written at once.
        if (Device.UseSnapshotUpload && item.SupportsSnapshotUpload)
        {
            Device.MessageProcessor.LogSnapshotUploadMessage(messageText);
            Device.SnapshotUploadMap.Add(keyframeName, new(item, messageText));
        }
        else
        {
            var message = new WriteMessage { CommandText = messageText };
            await MessageProcessor.SendAsync(message, true);
        }
    }

    public async Task ResetAsync(Storyboard storyboard)
    {
        var messageText = Storyboard.NameFormat.FormatWith(storyboard.Number) + ".Remove()";
        // In snapshot upload mode the remove command is recorded under its own text instead of
        // being sent.
        if (Device.UseSnapshotUpload)
        {
            MessageProcessor.LogSnapshotUploadMessage(messageText);
            Device.SnapshotUploadMap.Add(messageText, new(storyboard, messageText));
        }
        else
        {
            var message = new CommandMessage { CommandText = messageText };
            _ = await MessageProcessor.SendAsync(message, true);
        }
    }

    public async Task SaveAsync(Storyboard storyboard)
    {
        var messageText = Storyboard.NameFormat.FormatWith(storyboard.Number) + ".Save()";
        if (Device.UseSnapshotUpload)
        {
            MessageProcessor.LogSnapshotUploadMessage(messageText);
            Device.SnapshotUploadMap.Add(messageText, new(storyboard, messageText));
        }
        else
        {
            var message = new CommandMessage { CommandText = messageText };
            _ = await MessageProcessor.SendAsync(message, true);
        }
    }

    public async Task TakePreset(int presetNumber)
    {
        var message = new CommandMessage { CommandText = $"Preset.Take = {presetNumber}" };
        _ = await MessageProcessor.SendAsync(message, true);
    }

    public async Task RemovePresetFiles()
    {
        var message = new CommandMessage { CommandText = "Preset.RemovePresetFiles()" };
        var response = await MessageProcessor.SendAsync(message, true);
        // Only the first error's description is carried into the exception.
        if (response.HasErrors)
        {
            throw new RemovePresetFilesFailedException(response.Errors.First().Description);
        }
    }

    /// <summary>
    /// Pairs each fully read storyboard with its keyframe read response between the read and parse
    /// steps of a pull.
    /// </summary>
    private readonly List<StoryboardResponse> _storyboardResponses = new(5000);
    private readonly List<Task> _listOfTasks = new(500);
}
